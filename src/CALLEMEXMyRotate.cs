/*
 * Lets a touch user spin this object with one finger and pinch-scale it with two, changing the
 * transform directly each frame.
 */
using UnityEngine;

public class CALLEMEXMyRotate : MonoBehaviour
{
	private Touch oldTouch1;  //上次触摸点1(手指1) 
	private Touch oldTouch2;  //上次触摸点2(手指2) 
	private Vector3 angle;

	// Update is called once per frame
	void Update ()
	{
		if (Input.touchCount <= 0) return;
		if (Input.touchCount == 1) {//单指进行360度旋转
			Touch tempTouch = Input.GetTouch(0); //获取单点触摸的一指 
			if(tempTouch.tapCount==1){
				Vector2 deltaPos = tempTouch.deltaPosition;  
				// Only horizontal drag counts: a delta of 10 px gives (0,-10,0), a 10-degree turn
				// about the local negative Y axis this frame.
				angle = Vector3.down * deltaPos.x;
				transform.Rotate(angle,Space.Self);
			}
			 
		}else{
			//双指进行缩放, 完成双指捏伸放大缩小
			Touch newTouch1 = Input.GetTouch(0);
			Touch newTouch2 = Input.GetTouch(1);
			
			// The frame the second finger lands only records a baseline, so the first pinch step
			// measures from real positions.
			if (newTouch2.phase == TouchPhase.Began){
				oldTouch2 = newTouch2;
				oldTouch1 = newTouch1;
				return;
			}
			//计算旧的两点距离和新的两点距离，变大要放大模型，变小要缩放模型   
			float oldDistance = Vector2.Distance(oldTouch1.position, oldTouch2.position);  
			float newDistance = Vector2.Distance(newTouch1.position, newTouch2.position);  
					
			//两个距离之差，为正表示放大手势， 为负表示缩小手势   
			float offset = newDistance - oldDistance;  
					
			//放大因子， 一个像素按 0.01倍来算(100可调整)   
			float scaleFactor = offset / 100f;  
			float min=0.3f;
			Vector3 localScale = transform.localScale;  
			Vector3 scale = new Vector3(localScale.x + scaleFactor,   
			                            localScale.y + scaleFactor,   
			                            localScale.z + scaleFactor);  
			if(scale.x>min && scale.y>min && scale.z>min){
				transform.localScale = scale;
			}
						
			//记住最新的触摸点，下次使用   
			oldTouch1 = newTouch1;  
			oldTouch2 = newTouch2;  
		}
	}
}
