/*
 * Merges every child skinned mesh into one skinned mesh on this object in Start. Each child's bone
 * weights, bones, materials and mesh are collected in renderer order, the child objects are
 * destroyed, and a new renderer gets the combined mesh with one bind pose per collected bone.
 */
using UnityEngine;
using System.Collections.Generic;
public class SkinCombine : MonoBehaviour
{
	void Start()
	{	
	  SkinnedMeshRenderer[] smr = GetComponentsInChildren<SkinnedMeshRenderer>();
	 
	  List<Transform> boneList = new List<Transform>();
	  List<BoneWeight> boneWeightList = new List<BoneWeight>();
	  List<CombineInstance> combineInstance = new List<CombineInstance>();
	  List<Material> mates = new List<Material>();
	  
	  // Bone indices of each mesh are shifted by the number of bones gathered before it, so they
	  // point into the merged bone list; e.g. if the first renderer has 20 bones, bone index 3 of
	  // the second renderer becomes 23.
	  int boneOffset = 0;
	  for(int i = 0; i < smr.Length; i++)
	  {
	    SkinnedMeshRenderer smri = smr[i];
		
		BoneWeight[] weights = smri.sharedMesh.boneWeights;
		foreach(BoneWeight weight in weights)
		{
		  BoneWeight bw = weight;
		  bw.boneIndex0 += boneOffset;
		  bw.boneIndex1 += boneOffset;
		  bw.boneIndex2 += boneOffset;
		  bw.boneIndex3 += boneOffset;
		  
		  boneWeightList.Add(bw);
		}
		boneOffset += smri.bones.Length;
		//add bone
		Transform[] ts = smri.bones;
		foreach(Transform transform in ts)
		{
		  boneList.Add(transform);
		}
		
		Material[] ms = smri.materials;
		foreach(Material materia in ms)
		{
		  mates.Add(materia);
		}
		
		CombineInstance c = new CombineInstance();
		c.mesh = smri.sharedMesh;
		c.transform = smri.transform.localToWorldMatrix;
		combineInstance.Add(c);
		Destroy(smri.gameObject);
	  }
	  
	  List<Matrix4x4> bindpose = new List<Matrix4x4>();
	  for(int i = 0; i < boneList.Count; i++)
	  {
	    bindpose.Add(boneList[i].worldToLocalMatrix * transform.worldToLocalMatrix);
	  }
	  
	  SkinnedMeshRenderer r = gameObject.AddComponent<SkinnedMeshRenderer>();
	  r.sharedMesh = new Mesh();
	  r.sharedMesh.CombineMeshes(combineInstance.ToArray(), false, true);
	  r.bones = boneList.ToArray();
	  r.sharedMesh.boneWeights = boneWeightList.ToArray();
	  r.sharedMesh.bindposes = bindpose.ToArray();
	  r.materials = mates.ToArray();
	  r.sharedMesh.RecalculateBounds();

	}
}
