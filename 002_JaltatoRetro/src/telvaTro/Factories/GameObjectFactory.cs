/*
 * Creates scene objects from prefabs, resource paths or empty, and parents each under an optional
 * target. Static helpers walk a transform hierarchy depth-first to toggle renderers, collect
 * renderers, set a material float or tint colour, or read back the first tint colour. The Bullet
 * variants start from the bullet's cached GameObject, renderer and transform. The instance methods
 * share only the parent target, which affects only objects created after it is set; the static
 * walkers keep no state.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using telvaTro.Services;
using JaltatoRetro;

namespace telvaTro.Factories
{
    public class GameObjectFactory : UnityEngine.Object, IService, IGameObjectFactory
    {
        /// <summary>
        /// Null leaves new objects at the scene root. Setting it does not move objects that already
        /// exist.
        /// </summary>
        protected GameObject _parentTarget;

        public GameObject ParentTarget
        {
            set
            {
                _parentTarget = value;
            }
        }

        public GameObject CreateFromPrefab(UnityEngine.Object original)
        {
            // The cast requires original to be a GameObject prefab; instantiating a component
            // returns that component, and the cast then throws.
            GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(original);
            SetParentTarget(gameObject);
            return gameObject;
        }

        public GameObject CreateFromPrefabByPath(string prefabPath)
        {
            // A path that Resources.Load cannot resolve yields null, which Instantiate rejects.
            return CreateFromPrefab(Resources.Load(prefabPath));
        }

        public GameObject CreateEmpty()
        {
            GameObject gameObject = new GameObject();
            SetParentTarget(gameObject);
            return gameObject;
        }

        protected void SetParentTarget(GameObject gameobject)
        {
            if (_parentTarget != null)
            {
                // Assigning transform.parent keeps the object's world position, so its local
                // transform changes to compensate.
                gameobject.transform.parent = _parentTarget.transform;
            }
        }

        public GameObject Find(string name)
        {
            // GameObject.Find searches only active objects, returns the first one with that name,
            // and returns null if there is none.
            return GameObject.Find(name);
        }

        public void AddComponent(GameObject gameObject, string componentName)
        {
            gameObject.AddComponent(componentName);
        }

        public void SendMessageToComponent(GameObject gameObject, string componentName, string message)
        {
            // GetComponent returns null when no component has that name, which throws here.
            // SendMessage then calls the method on every MonoBehaviour of the object, not just on
            // that component.
            gameObject.GetComponent(componentName).SendMessage(message);
        }

        public float GetGameObjectDistance(GameObject a, GameObject b)
        {
            return (a.transform.position - b.transform.position).magnitude;
        }

        public static void SetGameObjectRendererRecursive(GameObject go, bool val)
        {
            if (go == null)
            {
                return;
            }
            // Only the renderer's enabled flag changes; the objects stay active, so their scripts
            // and colliders keep running.
            if (go.renderer != null)
            {
                go.renderer.enabled = val;
            }

            var children = go.transform.childCount;
            for (int i = 0; i < children; i++)
            {
                SetGameObjectRendererRecursive(go.transform.GetChild(i).gameObject, val);
            }
        }

        public static void getRenderersRecursive(GameObject go, List<Renderer> rlist)
        {

            // Adds in pre-order, parent before children, onto whatever rlist already holds. The
            // list is never cleared, and go must not be null.
            if (go.renderer != null)
            {
                rlist.Add(go.renderer);
            }
            var children = go.transform.childCount;
            for (int i = 0; i < children; i++)
            {
                getRenderersRecursive(go.transform.GetChild(i).gameObject, rlist);
            }
        }
        public static void SetGameObjectMaterialFloatRecursive(GameObject go, string propertyName, float val)
        {
            try
            {
                if (go != null && go.renderer != null)
                {
                    
                    // Reading renderer.material gives this renderer its own material instance, so
                    // other objects sharing the asset are unaffected.
                    go.renderer.material.SetFloat(propertyName, val);

                }
            }
            catch (Exception)
            {
            }


            // A null go skips the first block and then throws on go.transform here; that is
            // caught, so null input does nothing.
            try
            {
                var children = go.transform.childCount;
                for (int i = 0; i < children; i++)
                {
                    SetGameObjectMaterialFloatRecursive(go.transform.GetChild(i).gameObject, propertyName, val);
                }
            }
            catch (Exception)
            {
            }
        }

        public static void SetGameObjectColorRecursive(GameObject go, Color color)
        {
            if (go == null)
            {
                return;
            }
            if (go.renderer != null)
            {
                // A shader without a _TintColor property is left visually unchanged.
                go.renderer.material.SetColor("_TintColor", color);
            }
            try
            {
                var children = go.transform.childCount;
                for (int i = 0; i < children; i++)
                {
                    SetGameObjectColorRecursive(go.transform.GetChild(i).gameObject, color);
                }
            }
            catch (Exception err)
            {
                // An exception inside the child loop is logged and ends the loop, leaving later
                // siblings at this level uncoloured.
                Debug.LogError(err);
            }
        }

        public static void SetBulletColorRecursive(Bullet bulletGo, Color color)
        {
            // Only _bulletGO is null-checked. The renderer and transform come from the bullet's
            // own fields, and the children are coloured with the GameObject walker.
            if (bulletGo._bulletGO == null)
            {
                return;
            }
            if (bulletGo._bulletRenderer != null)
            {
                bulletGo._bulletRenderer.material.SetColor("_TintColor", color);
            }
            try
            {
                var children = bulletGo._bulletTransform.childCount;
                for (int i = 0; i < children; i++)
                {
                    SetGameObjectColorRecursive(bulletGo._bulletTransform.GetChild(i).gameObject, color);
                }
            }
            catch (Exception err)
            {
                Debug.LogError(err);
            }
        }

        public static Color GetGameObjectFirstColor(GameObject go)
        {
            if (go == null)
            {
                return Color.black;
            }
            // An object's own renderer wins; otherwise children are searched in order and the first
            // child whose subtree holds a renderer supplies the colour.
            if (go.renderer != null)
            {
                var color = go.renderer.material.GetColor("_TintColor");
                return color;
            }
            try
            {
                var children = go.transform.childCount;
                for (int i = 0; i < children; i++)
                {
                    var child = go.transform.GetChild(i).gameObject;
                    if (HasRendererRecursive(child))
                    {
                        return GetGameObjectFirstColor(child);
                    }
                }
            }
            catch (Exception err)
            {
                Debug.LogError(err);
            }
            return Color.black;
        }

        private static bool HasRendererRecursive(GameObject go)
        {
            if (go.renderer != null)
            {
                return true;
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                if (HasRendererRecursive(go.transform.GetChild(i).gameObject))
                {
                    return true;
                }
            }
            return false;
        }

        public static Color GetBulletFirstColor(Bullet bulletGo)
        {
            // Mirrors GetGameObjectFirstColor using the bullet's cached renderer and transform.
            // Black means _bulletGO is null or no renderer was found.
            if (bulletGo._bulletGO == null)
            {
                return Color.black;
            }
            if (bulletGo._bulletRenderer != null)
            {
                var color = bulletGo._bulletRenderer.material.GetColor("_TintColor");
                return color;
            }
            try
            {
                var children = bulletGo._bulletTransform.childCount;
                for (int i = 0; i < children; i++)
                {
                    var child = bulletGo._bulletTransform.GetChild(i).gameObject;
                    if (HasRendererRecursive(child))
                    {
                        return GetGameObjectFirstColor(child);
                    }
                }
            }
            catch (Exception err)
            {
                Debug.LogError(err);
            }
            return Color.black;
        }

    }
}
