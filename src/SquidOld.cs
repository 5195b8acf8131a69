/*
 * Builds a two-bone skinned quad at runtime and animates it. It adds Animation and
 * SkinnedMeshRenderer, creates a 2-by-5 mesh and two child bones with bind poses, and then plays a
 * generated clip. The clip moves the lower bone along z and back. The renderer must exist before
 * the mesh and bones are assigned, and the bone names must match the clip path.
 */
using UnityEngine;
using System;

[Serializable]
public class SquidOld : MonoBehaviour {
	public void Start() {
		gameObject.AddComponent(typeof(Animation));
		gameObject.AddComponent(typeof(SkinnedMeshRenderer));
		SkinnedMeshRenderer smr = GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		
		Mesh mesh = new Mesh();
		// Vertices 0 and 1 lie at y 0 and belong to bone 0 (Lower); vertices 2 and 3 lie at y 5
		// and belong to bone 1 (Upper).
		Vector3[] meshVertices = new Vector3[] {new Vector3(-1, 0, 0), new Vector3(1, 0, 0), new Vector3(-1, 5, 0), new Vector3(1, 5, 0)};
		mesh.vertices = meshVertices;
		Vector2[] meshUv = new Vector2[] {new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1)};
		mesh.uv = meshUv;
		// Two triangles share the diagonal from vertex 1 to vertex 2.
		int[] meshTriangles = new int[] {0, 1, 2, 1, 3, 2};
		mesh.triangles = meshTriangles;
		mesh.RecalculateNormals();
		smr.material = new Material(Shader.Find("Diffuse"));
		BoneWeight[] meshBoneWeights = new BoneWeight[4];
		meshBoneWeights[0].boneIndex0 = 0;
		meshBoneWeights[0].weight0 = 1;
		meshBoneWeights[1].boneIndex0 = 0;
		meshBoneWeights[1].weight0 = 1;
		meshBoneWeights[2].boneIndex0 = 1;
		meshBoneWeights[2].weight0 = 1;
		meshBoneWeights[3].boneIndex0 = 1;
		meshBoneWeights[3].weight0 = 1;
		mesh.boneWeights = meshBoneWeights;
		Transform[] smrNewbones = new Transform[2];
		Matrix4x4[] meshNewbindposes = new Matrix4x4[2];
		smrNewbones[0] = new GameObject("Lower").transform;
		smrNewbones[0].parent = transform;
		smrNewbones[0].localRotation = Quaternion.identity;
		smrNewbones[0].localPosition = Vector3.zero;
		// Each bind pose reduces to the inverse of the bone's local transform: identity for Lower,
		// and a shift of -5 along y for Upper at local (0,5,0).
		meshNewbindposes[0] = smrNewbones[0].worldToLocalMatrix * transform.localToWorldMatrix;
		smrNewbones[1] = new GameObject("Upper").transform;
		smrNewbones[1].parent = transform;
		smrNewbones[1].localRotation = Quaternion.identity;
		smrNewbones[1].localPosition = new Vector3(0, 5, 0);
		meshNewbindposes[1] = smrNewbones[1].worldToLocalMatrix * transform.localToWorldMatrix;
		mesh.bindposes = meshNewbindposes;
		smr.bones = smrNewbones;
		smr.sharedMesh = mesh;
		AnimationCurve curve = new AnimationCurve();
		// Keys run from 0 to 3 and back to 0 over 2 seconds, with flat tangents at each key.
		curve.keys = new Keyframe[] {new Keyframe(0, 0, 0, 0), new Keyframe(1, 3, 0, 0), new Keyframe(2f, 0, 0, 0)};
		AnimationClip clip = new AnimationClip();
		// The path "Lower" matches the child created above, so the clip drives that bone's local
		// z.
		clip.SetCurve("Lower", typeof(Transform), "m_LocalPosition.z", curve);
		animation.AddClip(clip,"test");
		animation.Play("test");
	} 
}
