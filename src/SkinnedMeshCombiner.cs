using UnityEngine;
using System.Collections.Generic;

public class SkinnedMeshCombiner : MonoBehaviour
{
    void Start()
    {
        // Fetch all skinned mesh renderers
        SkinnedMeshRenderer[] smr = GetComponentsInChildren<SkinnedMeshRenderer>();

        // Maintain a list of all bones, bone weights and combine instances
        List<Transform> boneList = new List<Transform>();
        List<BoneWeight> boneWeightList = new List<BoneWeight>();
        List<CombineInstance> combineInstances = new List<CombineInstance>();
        List<Texture2D> atlas = new List<Texture2D>();

        int boneOffset = 0;

        // number of submeshes
        int subMeshes = 0;
        foreach (SkinnedMeshRenderer t in smr)
        {
            subMeshes += t.sharedMesh.subMeshCount;
        }
        // Sized by total submesh count but indexed by renderer below, so it holds one vertex count
        // per renderer.
        int[] triIndices = new int[subMeshes];

        // Collect atlas, bones, bone weights, submeshes and combine instances
        for (int i = 0; i < smr.Length; i++)
        {
            SkinnedMeshRenderer s = smr[i];

            // Collect bone weights and add offset
            BoneWeight[] weights = s.sharedMesh.boneWeights;
            foreach (BoneWeight w in weights)
            {
                BoneWeight bw = w;
                bw.boneIndex0 += boneOffset;
                bw.boneIndex1 += boneOffset;
                bw.boneIndex2 += boneOffset;
                bw.boneIndex3 += boneOffset;

                boneWeightList.Add(bw);
            }
            boneOffset += s.bones.Length;

            // Collect bone transforms
            Transform[] ts = s.bones;
            foreach (Transform tr in ts)
            {
                boneList.Add(tr);
            }

            // One atlas entry per renderer, so rr lines up with renderers; one without a main texture
            // adds a white one.
            if (s.material.mainTexture != null)
            {
                atlas.Add(s.renderer.material.mainTexture as Texture2D);
            }
            else
                atlas.Add(Texture2D.whiteTexture);

            // Start collecting combine instances
            CombineInstance c = new CombineInstance();
            c.mesh = s.sharedMesh;
            // remember the vertex count of this mesh
            triIndices[i] = c.mesh.vertexCount;
            c.transform = s.transform.localToWorldMatrix;

            combineInstances.Add(c);

            // Destroy the old smr, no longer need it
            Destroy(s.gameObject);
        }
        // Create bind poses for the bone transforms
        List<Matrix4x4> bindpose = new List<Matrix4x4>();
        for (int i = 0; i < boneList.Count; i++)
        {
            bindpose.Add(boneList[i].worldToLocalMatrix * transform.worldToLocalMatrix);
        }

        // Calculate new uv's
        SkinnedMeshRenderer r = gameObject.AddComponent<SkinnedMeshRenderer>();
        r.sharedMesh = new Mesh();
        r.sharedMesh.CombineMeshes(combineInstances.ToArray(), true, true);

        // PackTextures grows this 128x128 texture as needed and returns one normalized rect per
        // input texture, in input order.
        Texture2D t2d = new Texture2D(128, 128);
        Rect[] rr = t2d.PackTextures(atlas.ToArray(), 0);

        Vector2[] uva = r.sharedMesh.uv;
        Vector2[] uvb = new Vector2[uva.Length];

        int index = 0;
        int offset = 0;
        for (int n = 0; n < uvb.Length; n++)
        {
            // Moves to the next renderer's rect once n passes the end of the current mesh's
            // vertices, e.g. counts 100 and 50 map vertices 0-99 to rect 0 and 100-149 to rect 1.
            if (n >= (triIndices[index] + offset))
            {
                offset += triIndices[index];
                index++;
            }

            // Scales the original 0..1 UV into this texture's atlas rect, e.g. u 0.5 in rect x
            // 0.25..0.75 becomes 0.5.
            uvb[n].x = Mathf.Lerp(rr[index].xMin, rr[index].xMax, uva[n].x);
            uvb[n].y = Mathf.Lerp(rr[index].yMin, rr[index].yMax, uva[n].y);
        }

        Material mat = new Material(Shader.Find("Diffuse"));

        mat.mainTexture = t2d;
        r.sharedMesh.uv = uvb;
        r.sharedMaterial = mat;

        // Assign to new SkinnedMeshRenderer on our gameobject
        r.bones = boneList.ToArray();
        r.sharedMesh.boneWeights = boneWeightList.ToArray();
        r.sharedMesh.bindposes = bindpose.ToArray();

        // Calculate correct bounds
        r.sharedMesh.RecalculateBounds();
    }
}
