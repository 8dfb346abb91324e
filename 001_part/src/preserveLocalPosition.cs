/*
 * Locks every bone of the skinned mesh to the local position and scale it had at Start, so only
 * bone rotation changes over time.
 */
using UnityEngine;

public class preserveLocalPosition: MonoBehaviour {
  private Vector3[] boneLocalPosition;
  private Vector3[] boneLocalScale;

  public SkinnedMeshRenderer skinnedMeshRenderer;

  void Start() {
    // The arrays are indexed by bone, so the bone list must keep its length after Start.
    boneLocalPosition = new Vector3[skinnedMeshRenderer.bones.Length];
    boneLocalScale = new Vector3[skinnedMeshRenderer.bones.Length];
    for(int i = 0; i < skinnedMeshRenderer.bones.Length; i++) {
      boneLocalPosition[i] = skinnedMeshRenderer.bones[i].localPosition;
      boneLocalScale[i] = skinnedMeshRenderer.bones[i].localScale;
    }
  }

  /// <summary>
  /// Runs after animation each frame, overwriting any animated translation or scaling before
  /// rendering.
  /// </summary>
  void LateUpdate() {
    for(int i = 0; i < skinnedMeshRenderer.bones.Length; i++) {
      skinnedMeshRenderer.bones[i].localPosition = boneLocalPosition[i];
      skinnedMeshRenderer.bones[i].localScale = boneLocalScale[i];
    }
  }
}
