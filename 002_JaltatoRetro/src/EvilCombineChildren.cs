/*
 * Builds batched combined meshes from many placed copies of one prefab's mesh. The prefab is
 * loaded from Resources and instantiated once as a template. EvilCombine splits the instance list
 * into ranges that fit a vertex budget, makes a "(fatherN)" child under _father for each range,
 * and passes each range to Combine. Combine groups the copies by material and writes the merged
 * mesh either onto the father or onto one child per material, and may add mesh colliders. The
 * template instance is destroyed once all batches are built.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EvilCombineChildren
{

    /// <summary>
    /// _positions.Count sets how many copies are built, and _scales and _rotations are read at the
    /// same index, so they need at least as many entries. The prefab's root must carry a
    /// MeshFilter, because its sharedMesh is the geometry that gets copied.
    /// </summary>
    public void EvilCombine( Transform _father, string _prefab, List<Vector3> _scales, List<Quaternion> _rotations, List<Vector3> _positions, int _maxVertexPerMesh, System.Boolean _generateTriangleStrips, int _levelForceAllColliders )
    {
        Object resource = Resources.Load( _prefab );
        GameObject go = null;
        try
        {
            // The instance is used only to read the mesh, collider and renderer settings, and it
            // is destroyed at the end of this method.
            go = Object.Instantiate( resource ) as GameObject;
        }
        catch( UnityException )
        {
            Trace.LogError( resource.name );
            return;
        }
        MeshFilter mf = go.GetComponent<MeshFilter>();

        //Off topic
        System.Boolean hasCollider = false; // WILL ADD COLLIDER TO THE FATHER OR ITS COMBINED MESHES
        // A collider anywhere in the prefab, children included, counts. This flag is what Combine
        // uses to decide on mesh colliders when _levelForceAllColliders is 0.
        Collider collider = go.GetComponentInChildren<Collider>();
        if( collider != null )
        {
            hasCollider = true;
        }


        //Off topic 2
        System.Boolean hasCastShadows     = false;
        System.Boolean hasRecieveShadows = false;
        // The shadow settings of the first renderer found are applied to every combined renderer.
        // If there is no renderer, both stay false.
        Renderer renderer = go.GetComponentInChildren<Renderer>();
        if( renderer != null )
        {
            hasCastShadows     = renderer.castShadows;
            hasRecieveShadows  = renderer.receiveShadows;
        }

        int vertexOnMesh = mf.sharedMesh.vertexCount;

        // This is integer division, so it floors before FloorToInt runs. For example, 5000 / 1200
        // = 4 copies per batch, which is 4800 vertices.
        int GO_possiBili = Mathf.FloorToInt((_maxVertexPerMesh/vertexOnMesh));

        // A mesh larger than the budget would give 0 copies per batch, for example 5000 / 8000.
        // Raising the count to 1 puts one copy in each batch, so the loop still moves forward.
        if( GO_possiBili < 1 )
        {
            _maxVertexPerMesh = vertexOnMesh;
            GO_possiBili      = 1;
        }

        EvilCombineChildren eCombine = new EvilCombineChildren();
        GameObject myGo              = new GameObject( _prefab + "(father0)" );
        myGo.transform.parent        = _father;

        int nMax   = _positions.Count;
        int curMax = 0;
        int i      = 0;
        int idx    = 0;

        if( GO_possiBili <= 0 )
        {
            return;
        }
        // Example with 10 instances and 4 per batch: the ranges are [0,4), [4,8) and [8,10), and
        // the fathers are father0, father1 and father2. The clamp keeps the last range inside the
        // list. With no instances the loop does not run, and father0 is left empty.
        while( i < nMax )
        {

            curMax += GO_possiBili;
            curMax = Mathf.Clamp( curMax, 0, nMax );
            eCombine.Combine( myGo, mf, _positions, _scales, _rotations, _generateTriangleStrips, hasCastShadows, hasRecieveShadows, hasCollider, i, curMax, _levelForceAllColliders );

            i      = curMax;
            curMax = i;

            // A fresh father is made after every batch that has more instances after it, numbered
            // on from "(father0)".
            if( i < nMax )
            {
                idx++;
                myGo = new GameObject( _prefab + "(father" + (idx) + ")" );
                myGo.transform.parent = _father;
            }
        }

        // Destroy is deferred and is only allowed in play mode, so the editor path uses
        // DestroyImmediate instead.
        if( Application.isPlaying )
        {
            Object.Destroy( go );
        }
        else
        {
            Object.DestroyImmediate( go );
        }
    }

    /// <summary>
    /// Merges the instances in [_from, _to) into _father. The hashtable maps each material to a
    /// list of mesh instances, one per placed copy. Each material draws the submesh with its own
    /// index.
    /// </summary>
    void Combine( GameObject _father, MeshFilter _meshFilter, List<Vector3> _positions, List<Vector3> _scales, List<Quaternion> _rotations, System.Boolean _generateTriangleStrips, System.Boolean _castShadow, System.Boolean _receiveShadow, System.Boolean _addMeshCollider, int _from, int _to, int _levelForceAllColliders )
    {
        Hashtable combines = new Hashtable();
        Renderer  meshRenderer   = _meshFilter.renderer;
        Material[] materials     = meshRenderer.sharedMaterials;
        MeshCombineUtility.MeshInstance    combine;
        combine      = new MeshCombineUtility.MeshInstance();
        combine.mesh = _meshFilter.sharedMesh;

        Matrix4x4 myMatrix;
        myMatrix = new Matrix4x4();
        for( int ammonitore = _from; ammonitore < _to; ammonitore++ )
        {
            // Each rotation is normalised before SetTRS, so non-unit quaternions are turned into a
            // pure rotation.
            myMatrix.SetTRS( _positions[ammonitore], NormalizeQuaternion( _rotations[ammonitore] ), _scales[ammonitore] );
            combine.transformMtx = myMatrix;

            for( int materialIndex = 0; materialIndex < materials.Length; materialIndex++ )
            {
                // Materials beyond the submesh count reuse the last submesh. With 3 materials and
                // 2 submeshes, the indices used are 0, 1 and 1.
                combine.subMeshIndex = System.Math.Min( materialIndex, combine.mesh.subMeshCount - 1 );


                // Instances are grouped by material object. If the same material appears twice in
                // sharedMaterials, both of its submeshes go into one list and are merged together.
                ArrayList    combineInstanceArrayList = combines[materials[materialIndex]] as ArrayList;
                if( combineInstanceArrayList != null )
                {
                    combineInstanceArrayList.Add( combine );
                }
                else
                {
                    combineInstanceArrayList = new ArrayList();
                    combineInstanceArrayList.Add( combine );
                    combines.Add( materials[materialIndex], combineInstanceArrayList );
                }
            }
        }

        // The father gets a filter and renderer even when the meshes end up on children, because
        // the renderer is enabled and given shadow settings further down.
        if( _father.GetComponent( typeof( MeshFilter ) ) == null ) // tornamo a cercare il filter
        {
            _father.AddComponent( typeof( MeshFilter ) ); // genera un genitore con filter 
        }

        if( !_father.GetComponent( "MeshRenderer" ) ) // tornamo a cercare il renderer
        {
            _father.AddComponent( "MeshRenderer" ); // mettiamogli il renderer 
        }

        MeshFilter filter          = (MeshFilter)_father.GetComponent( typeof( MeshFilter ) ); // prendiamogli filter  

        foreach(DictionaryEntry de in combines ) // GRUPPO RAGGIO e chiave in combines 
        {
            ArrayList gList        = (ArrayList)de.Value;
            var      combineInstance = (MeshCombineUtility.MeshInstance[])gList.ToArray( typeof( MeshCombineUtility.MeshInstance ) );

            // With a single material, the merged mesh and that material go straight onto the
            // father. Otherwise each material gets its own "Combined mesh" child. The child has an
            // identity local transform, so its space matches the father's.
            if( combines.Count == 1) // se c'e solo un mesh filter nella lista combine
            {
                // Play mode assigns through .mesh. Edit mode assigns sharedMesh, because the .mesh
                // property is meant for play mode.
                if( Application.isPlaying )
                {
                    // eseguiamo con il mesh combile di quella classe

                    filter.mesh                 = MeshCombineUtility.Combine( combineInstance, _generateTriangleStrips );

                }
                else
                {
                    filter.sharedMesh           = MeshCombineUtility.Combine( combineInstance, _generateTriangleStrips );
                }



                _father.renderer.material     = (Material)de.Key;
            }
            else
            {
                GameObject go        = new GameObject( "Combined mesh" );
                go.transform.parent  = _father.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = Vector3.zero;
                go.AddComponent( typeof( MeshFilter ) );
                go.AddComponent( "MeshRenderer" );
                go.renderer.material  = (Material)de.Key;

                MeshFilter meshFilter = (MeshFilter)go.GetComponent( typeof( MeshFilter ) );

                if( Application.isPlaying )
                {
                    meshFilter.mesh           = MeshCombineUtility.Combine( combineInstance, _generateTriangleStrips );
                }
                else
                {
                    meshFilter.sharedMesh     = MeshCombineUtility.Combine( combineInstance, _generateTriangleStrips );
                }

                go.renderer.castShadows = _castShadow;
                go.renderer.receiveShadows = _receiveShadow;

            }
        }


        _father.renderer.enabled = true;

        // A value of 0 adds colliders only when the prefab had one, and 2 adds them always. Any
        // other value adds none. Each collider goes on the single-material father or on every
        // child of the father, and at this point those children are only the "Combined mesh"
        // objects made above.
        if( _levelForceAllColliders == 0 || _levelForceAllColliders == 2 )
        {
            if( _addMeshCollider || _levelForceAllColliders == 2 )
            {
                if( combines.Count == 1 )
                {
                    _father.AddComponent<MeshCollider>();
                }
                else
                {
                    foreach( Transform child in _father.transform )
                    {
                        child.gameObject.AddComponent<MeshCollider>();
                    }
                }
            }
        }

        _father.renderer.castShadows = _castShadow;
        _father.renderer.receiveShadows = _receiveShadow;
    }

    /// <summary>
    /// Divides all four components by the quaternion's length. For example, (0, 0, 0, 2) becomes
    /// (0, 0, 0, 1). Quaternion is a struct, so the caller's value is unchanged.
    /// </summary>
    public Quaternion NormalizeQuaternion( Quaternion q ) //normalizza il quaternione sul piu piccolo
    {
        float sum = 0;
        for( int ii = 0; ii < 4; ++ii )
        {
            sum += q[ii] * q[ii];
        }
        float magnitudeInverse = 1 / Mathf.Sqrt( sum );
        for( int ii = 0; ii < 4; ++ii )
        {
            q[ii] *= magnitudeInverse;
        }
        return q;
    }
}
