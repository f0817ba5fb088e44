// Stand-in for SmoothMoves.BoneAnimation (SmoothMoves plug-in), not the real SmoothMoves.
// It plays its clips through its Unity Animation, finds bones among its child transforms and
// keeps the mesh colour and material swaps it is given; it draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
	public class BoneAnimation : MonoBehaviour
	{
		public List<AnimationClipSM_Lite> mAnimationClips = new List<AnimationClipSM_Lite>();
		public Animation mAnimation;
		public Color mMeshColor = Color.white;

		UserTriggerDelegate _userTriggerDelegate;
		readonly Dictionary<Material, Material> _swappedMaterials = new Dictionary<Material, Material>();

		public AnimationState this[string animationName]
		{
			get { return null != mAnimation ? mAnimation[animationName] : null; }
		}

		public bool isPlaying
		{
			get { return null != mAnimation && mAnimation.isPlaying; }
		}

		public bool Play(string animationName)
		{
			return null != mAnimation && mAnimation.Play(animationName);
		}

		public void Stop()
		{
			if (null != mAnimation)
				mAnimation.Stop();
		}

		public Transform GetBoneTransform(string boneName)
		{
			return FindBone(transform, boneName);
		}

		static Transform FindBone(Transform parent, string boneName)
		{
			for (int i = 0; i < parent.childCount; ++i)
			{
				Transform child = parent.GetChild(i);
				if (child.name == boneName)
					return child;
				Transform found = FindBone(child, boneName);
				if (null != found)
					return found;
			}
			return null;
		}

		public void SwapMaterial(Material original, Material swap)
		{
			_swappedMaterials[original] = swap;
		}

		public void RestoreOriginalMaterials()
		{
			_swappedMaterials.Clear();
		}

		public void SetMeshColor(Color meshColor)
		{
			mMeshColor = meshColor;
		}

		public void RegisterUserTriggerDelegate(UserTriggerDelegate userTriggerDelegate)
		{
			_userTriggerDelegate += userTriggerDelegate;
		}
	}
}
