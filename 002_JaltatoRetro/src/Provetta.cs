using UnityEngine;
using System.Collections.Generic;

    public class Provetta : MonoBehaviour {
        // Use this for initialization
        void Start () {


            // METODO3
            string prefabBase = "ast_cone_BG";

            // With a 5000-vertex budget, the batch size depends on the prefab's vertex count.
            int MaxVertex = 5000;  //qui gestisci i raggi di mesh per gruppo

            int numero = 2000; // quanti reperti

            List<Vector3> fPositionVec = new List<Vector3>();
            List<Vector3> fScaleVec    = new List<Vector3>();
            List<Quaternion> quatList  = new List<Quaternion>();

            float gr = 20; // deviazione standard di fPositionVec on end
            float minScale = 0.2f,maxScale = 1f; // range della grandezza massima e minima del reperto

            for(int i = 0; i<numero;i++)
            {
                fPositionVec.Add(new Vector3(Random.Range(-gr, gr), Random.Range(-gr, gr),Random.Range(-gr, gr)));
                // The random components are not unit length. EvilCombine normalizes them before
                // use.
                quatList.Add   (new Quaternion(Random.Range(-gr, gr),Random.Range(-gr, gr),Random.Range(-gr, gr),Random.Range(-gr, gr)));
                fScaleVec.Add  (new Vector3(Random.Range (minScale,maxScale),Random.Range (minScale,maxScale),Random.Range (minScale, maxScale)));

        }

            EvilCombineChildren mxc = new EvilCombineChildren();
            // The levelForceAllColliders value of 0 adds colliders only if the prefab already has
            // one.
            mxc.EvilCombine( this.transform, prefabBase, fScaleVec, quatList, fPositionVec, MaxVertex, false, 0);

    }
}
