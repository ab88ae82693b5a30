// Stand-in for the Color3Grading camera effect (a colour lookup-table grade): keeps its table; draws nothing.
using UnityEngine;

public class Color3Grading : MonoBehaviour
{
	public Texture LutTexture;
}
