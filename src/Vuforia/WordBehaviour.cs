/*
 * Concrete subclass of WordAbstractBehaviour that adds no members of its own.
 */
using UnityEngine;
using Renderer=UnityEngine.Renderer;

namespace Vuforia
{
    public class WordBehaviour : WordAbstractBehaviour
    {       
	}
}
