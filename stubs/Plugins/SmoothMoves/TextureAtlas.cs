// Stand-in for SmoothMoves.TextureAtlas (SmoothMoves plug-in), not the real SmoothMoves.
using UnityEngine;

namespace SmoothMoves
{
	public class TextureAtlas
	{
		public Material material;
	}
}
