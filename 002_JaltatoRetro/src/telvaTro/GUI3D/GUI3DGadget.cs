/*
 * Provides the base for GUI elements that live as GameObjects in a layer object parented to the
 * main camera, four units in front of it. Each gadget wraps one GameObject made by the factory
 * service. The Parent setter keeps both the gadget's child list and the transform hierarchy in
 * step. Static helpers create the shared layer, cache its screen extents in SCREEN3D, and build
 * images and scale9 panels with the given transform values. The 2D methods turn pixel rectangles
 * into world positions and scales on the layer plane, using those cached extents.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using telvaTro.Factories;

namespace telvaTro.GUI3D
{
    public class GUI3DGadget : IGUIGadget
    {
        /// <summary>
        /// Created by CreateMyGameObject from the base constructor, so an override runs before the
        /// subclass constructor body has executed.
        /// </summary>
        protected GameObject _gameObject;

        /// <summary>
        /// This is filled only when the object has no renderer, for UpdateColor overrides to read.
        /// </summary>
        protected Color _color;

        /// <summary>
        /// Mirrors the transform children added through AddChild. It is walked recursively by
        /// BrignToFront and BrignToBack.
        /// </summary>
        protected List<GUI3DGadget> _childList = new List<GUI3DGadget>();
        protected GUI3DGadget _parent;

        /// <summary>
        /// Last rectangle passed to Set2DRect, in screen pixels measured from the top-left corner.
        /// </summary>
        protected Rect _scale9Rect;

        #region Constructos
        public GUI3DGadget()
        {
            CreateMyGameObject();
        }
        #endregion Constructos

        #region Fabrics
        /// <summary>
        /// The layer is looked up by this name with GameObject.Find on every access, so renaming it
        /// breaks the lookup.
        /// </summary>
        public static string CURRENT_GUI_LAYER_NAME = "GUILayer";
        public static void InitGUILayerIfNotExists()
        {
            // Needs Camera.main to exist, because the new layer is parented to it.
            if (GameObject.Find(CURRENT_GUI_LAYER_NAME) == null)
            {
                //This game object will hold 3D GUI layer
                GameObject GUILayer = new GameObject(CURRENT_GUI_LAYER_NAME);
                GUILayer.transform.parent = Camera.main.transform;
                // A local z of 4 puts the layer four units in front of the camera. That depth is
                // reused by every ScreenToWorldPoint call in this class.
                GUILayer.transform.localPosition = new Vector3(0, 0, 4);
                GUILayer.transform.localRotation = Quaternion.Euler(0, 0, 0);
                GUILayer.transform.localScale = new Vector3(1, 1, 1);
            }
            InitializeScreen3D();
        }
        /// <summary>
        /// Each read makes sure the layer and SCREEN3D exist before it searches for the layer by
        /// name.
        /// </summary>
        public static GameObject CURRENT_GUI_LAYER
        {
            get { InitGUILayerIfNotExists(); return GameObject.Find(CURRENT_GUI_LAYER_NAME); }
        }
        public static void DestroyCurrentLayer()
        {
            GameObject currentLayer = GameObject.Find(CURRENT_GUI_LAYER_NAME);

            if (currentLayer != null)
            {
                currentLayer.transform.parent = null;
                currentLayer.active = false;
                // Children are destroyed immediately, before the layer itself.
                for (int i = 0; i < currentLayer.transform.childCount; i++)
                {
                    GameObject.DestroyImmediate(currentLayer.transform.GetChild(i).gameObject);
                }
                GameObject.Destroy(currentLayer);
                GameObject.DestroyImmediate(currentLayer);
                GameObject.DestroyImmediate(currentLayer);
            }
            // Clearing the cache makes the next InitializeScreen3D call measure the screen again,
            // against a fresh layer.
            SCREEN3D = null;
        }
        /// <summary>
        /// Zero vectors mean "leave as created" for position and scale. A zero rotation is still
        /// written explicitly as identity. Parent is assigned first, so the position, rotation and
        /// scale that follow are local to the parent's transform.
        /// </summary>
        public static GUI3DScale9 CreateScale9(string name, Texture texture, Rect borderRect, float borderFactor, Vector3 localPosition, Vector3 localRotation, Vector3 localScale, GUI3DGadget parent = null)
        {
            GUI3DScale9 scale9 = new GUI3DScale9();
            scale9.CreateFromImage(texture, borderRect, 1);
            scale9.BorderFactor = borderFactor;

            scale9.Parent = parent;
            if (localPosition != Vector3.zero) scale9.Position = localPosition;
            if (localRotation != Vector3.zero) scale9.Rotation = Quaternion.Euler(localRotation);
            else scale9.Rotation = Quaternion.Euler(Vector3.zero);
            if (localScale != Vector3.zero) scale9.Scale = localScale;
            scale9.GameObject.name = name;

            return scale9;
        }
        /// <summary>
        /// Same steps as CreateScale9, but makes a GUI3DScale9GL, which joins the static GL draw
        /// list. Here parent has no default value.
        /// </summary>
        public static GUI3DScale9GL CreateScale9GL(string name, Texture texture, Rect borderRect, float borderFactor, Vector3 localPosition, Vector3 localRotation, Vector3 localScale, GUI3DGadget parent)
        {
            GUI3DScale9GL scale9 = new GUI3DScale9GL();
            scale9.CreateFromImage(texture, borderRect, 1);
            scale9.BorderFactor = borderFactor;

            scale9.Parent = parent;
            if (localPosition != Vector3.zero) scale9.Position = localPosition;
            if (localRotation != Vector3.zero) scale9.Rotation = Quaternion.Euler(localRotation);
            else scale9.Rotation = Quaternion.Euler(Vector3.zero);
            if (localScale != Vector3.zero) scale9.Scale = localScale;
            scale9.GameObject.name = name;

            return scale9;
        }
        public static GUI3DImage CreateImage(string name, Texture2D texture, Vector3 localPosition, Vector3 localRotation, Vector3 localScale, GUI3DGadget parent)
        {
            GUI3DImage image = new GUI3DImage();
            image.CreateFromImage(texture);
            image.Parent = parent;
            if (localPosition != Vector3.zero) image.Position = localPosition;
            if (localRotation != Vector3.zero) image.Rotation = Quaternion.Euler(localRotation);
            else image.Rotation = Quaternion.Euler(Vector3.zero);
            if (localScale != Vector3.zero) image.Scale = localScale;
            image.GameObject.name = name;
            return image;
        }
        /// <summary>
        /// The button behaviour is added as a component on the existing gadget's GameObject. The
        /// component, not a new gadget, is returned.
        /// </summary>
        public static GUI3DButtonScript CreateButton(GUI3DGadget sourceImg, string hint)
        {
            GUI3DButtonScript btnscript = sourceImg.GameObject.AddComponent<GUI3DButtonScript>();
            btnscript.Hint = hint;
            return btnscript;
        }

        #endregion Fabrics

        #region Properties

        public GameObject GameObject
        {
            get { return _gameObject; }
        }
        public string ID
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }
        /// <summary>
        /// Position, Scale and Rotation each write the local transform and then call their matching
        /// hook, so subclasses can react after the value is set.
        /// </summary>
        public Vector3 Position
        {
            get { return _gameObject.transform.localPosition; }
            set
            {
                _gameObject.transform.localPosition = value;
                UpdatePosition();
            }
        }

        public Vector3 Scale
        {
            get { return _gameObject.transform.localScale; }
            set
            {
                _gameObject.transform.localScale = value;
                UpdateScale();
            }
        }

        public Quaternion Rotation
        {
            get { return _gameObject.transform.localRotation; }
            set
            {
                _gameObject.transform.localRotation = value;
                UpdateRotation();
            }
        }

        /// <summary>
        /// Write-only. With a renderer the colour goes straight to its material. Otherwise it is
        /// stored with alpha forced to 1. UpdateColor runs in both cases.
        /// </summary>
        public Color Color
        {
            set
            {
                if (_gameObject.renderer != null)
                    _gameObject.renderer.material.color = value;
                else
                {
                    _color = value;
                    _color.a = 1f;
                }
                UpdateColor();
            }
        }

        public GUI3DGadget Parent
        {
            get { return _parent; }
            set
            {
                //Remove from old parent
                if (_parent != null)
                {
                    _parent.RemoveChild(this);
                }

                //Set parent
                _parent = value;
                if (_parent != null)
                {
                    _parent.AddChild(this);
                }

                UpdateParent();
            }
        }
        #endregion Properties

        #region Protected Methods
        protected virtual void CreateMyGameObject()
        {
            // The GameObject comes from whatever IGameObjectFactory is registered with the
            // application's services.
            IGameObjectFactory gofactory = ApplicationManager.Services.Get<IGameObjectFactory>() as IGameObjectFactory;
            _gameObject = gofactory.CreateEmpty();
        }
        protected virtual void UpdatePosition()
        {
        }
        protected virtual void UpdateRotation()
        {
        }
        protected virtual void UpdateScale()
        {
        }
        protected virtual void UpdateColor()
        {
        }
        protected virtual void UpdateParent()
        {
        }


        #endregion Protected Methods


        #region Public Methods
        /// <summary>
        /// Unity's Destroy is deferred to the end of the frame and also removes the transform
        /// children of this GameObject.
        /// </summary>
        public virtual void Destroy()
        {
            if (_parent != null)
            {
                _parent.RemoveChild(this);
            }

            if (_gameObject != null)
            {
                GameObject.Destroy(_gameObject);
            }
        }
        public object AttachComponent(System.Type componentType)
        {
            return _gameObject.AddComponent(componentType);
        }
        #endregion Publc Methods

        #region Public Event Methods

        public void AddChild(GUI3DGadget child)
        {
            if (child == null) return;
            if (child.GameObject == null) return;
            // When this gadget's own GameObject is gone, it detaches itself from its parent
            // instead of adopting the child.
            if (_gameObject == null){
                Destroy();
                return;
            }
            child.GameObject.transform.parent = _gameObject.transform;
            _childList.Add(child);
        }
        public void RemoveChild(GUI3DGadget child)
        {
            if (child == null) return;
            if (child.GameObject == null) return;
            // A removed child's transform goes to the scene root, not to any ancestor.
            child.GameObject.transform.parent = null;
            _childList.Remove(child);
        }

        /// <summary>
        /// This gadget gets startQueue, each child startQueue + 1, and each grandchild + 2, so
        /// siblings share a value. Example: 3000 gives 3001 to direct children. A higher queue
        /// draws later.
        /// </summary>
        public virtual void BrignToFront(int startQueue)
        {
            if (GameObject.renderer != null)
            {
                GameObject.renderer.material.renderQueue = startQueue;
            }
            foreach (GUI3DGadget child in _childList)
            {
                child.BrignToFront(startQueue + 1);
            }
        }
        /// <summary>
        /// Gives the same numbering as BrignToFront. It differs only in stopping when the
        /// GameObject is missing.
        /// </summary>
        public virtual void BrignToBack(int startQueue)
        {
            if (GameObject == null) return;
            if (GameObject.renderer != null)
            {
                GameObject.renderer.material.renderQueue = startQueue;
            }
            foreach (GUI3DGadget child in _childList)
            {
                child.BrignToBack(startQueue + 1);
            }
        }
        #endregion

        #region 2D Public Methods
        public void Set2DPosition(Vector2 position)
        {
            InitializeScreen3D();
            // Screen y is flipped, so position.y counts down from the top. The layer's depth is
            // the z value, so the point lands on the layer plane.
            GameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(position.x, Screen.height - position.y, CURRENT_GUI_LAYER.transform.localPosition.z));
        }
        public void Set2DScale(Vector2 scale2D)
        {
            InitializeScreen3D();
            // Converts pixels to world units through the screen's world size. Example: 256 px on a
            // 1024 px screen whose world width is 8 gives a scale of 8 * 256 / 1024 = 2.
            Scale = new Vector3(SCREEN3D.scaleFactor.x * scale2D.x / Camera.main.pixelWidth, SCREEN3D.scaleFactor.y * scale2D.y / Camera.main.pixelHeight, 1);
        }
        public virtual void Set2DRect(Rect rect)
        {
            // The rectangle is stored first, so any UpdateScale override reached through the Scale
            // setter sees the new rectangle.
            _scale9Rect = rect;
            Set2DPosition(new Vector2(rect.x, rect.y));
            Set2DScale(new Vector2(rect.width, rect.height));
        }

        public static GUI3DRectangle SCREEN3D = null;
        public static void InitializeScreen3D()
        {
            if (SCREEN3D == null)
            {
                // SCREEN3D is assigned before CURRENT_GUI_LAYER is read. That getter calls
                // InitGUILayerIfNotExists, which calls back into this method, and the non-null
                // value ends that re-entry.
                SCREEN3D = new GUI3DRectangle();
                SCREEN3D.topLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, CURRENT_GUI_LAYER.transform.localPosition.z));
                SCREEN3D.bottomRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, CURRENT_GUI_LAYER.transform.localPosition.z));
                SCREEN3D.Initialize();
            }
        }
        #endregion 2D Public Methods              

    }

    /// <summary>
    /// Holds the screen's corners as world points on the GUI layer plane, and sizes derived from
    /// them.
    /// </summary>
    public class GUI3DRectangle
    {
        public Vector3 topLeft;
        public Vector3 bottomRight;
        public Vector3 scaleFactor;
        public float scale9BorderFactor;
        public GUI3DRectangle()
        {
        }
        public void Initialize()
        {
            // x is the world width. y takes the larger of the z span and the y span.
            scaleFactor = new Vector3(bottomRight.x - topLeft.x, Mathf.Max(bottomRight.z - topLeft.z, bottomRight.y - topLeft.y), 0f);
            // Example: a 2048 px wide screen gives 0.02, and a 512 px one gives sqrt(4) * 0.02 =
            // 0.04.
            scale9BorderFactor = Mathf.Sqrt(2048f / Screen.width) * .02f;
        }
    }
}
