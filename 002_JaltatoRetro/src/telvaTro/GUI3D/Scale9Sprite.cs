/*
 * Draws a texture as a screen-space nine-slice panel. The texture is split into a 3x3 grid around
 * InnerRectangle; the corners keep their pixel size, and the edges and centre fill the rest of
 * Rectangle, either stretched or tiled. Setup must run in the order Texture, InnerRectangle,
 * Initialize, which turns the pixel rectangles into nine UV pieces and adds the sprite to a static
 * list. DrawAll draws every registered sprite and Destroy removes one, while DrawUnityGUI draws
 * through a GUIStyle border instead.
 */
using UnityEngine;
using System.Collections.Generic;

namespace telvaTro.GUI3D
{
    public class Scale9Sprite
    {
        public Rect Rectangle;
        public SliceMode ScaleMode;

        public Rect InnerRectangle;
        protected Rect TextureRectangle;
        protected Rect UVInnerRectangle;

        protected Texture2D _texture;
        protected Rect[] UVPieces = new Rect[9];
        /// <summary>
        /// Pixel sizes of the three rows and three columns, rebuilt from Rectangle on every Draw.
        /// </summary>
        protected float[] rowsHeight, cellsWidth;
        /// <summary>
        /// Screen position of the next cell; it moves across each row and down after each row.
        /// </summary>
        protected Vector2 plotter;

        protected GUIStyle _style;

        public Color Color = new Color(1, 1, 1, 1);

        public Scale9Sprite()
        {
        }

        /// <summary>
        /// Shared by all sprites. Calling Initialize twice adds the same sprite twice, and it is
        /// then drawn twice.
        /// </summary>
        protected static List<Scale9Sprite> _scale9List = new List<Scale9Sprite>();
        public static List<Scale9Sprite> allScale9s
        {
            get
            {
                return _scale9List;
            }
        }

        public static void DrawAll()
        {
            foreach(Scale9Sprite scale9 in _scale9List)
            {
                scale9.Draw();
            }
        }

        public Texture2D Texture
        {
            get
            {
                return _texture;
            }

            set
            {
                _texture = value;
                // Reading Texture.width requires a non-null value, so assigning null throws.
                TextureRectangle = new Rect(0, 0, Texture.width, Texture.height);
            }
        }

        public void SetInnerRectangleByPadding(int padding)
        {
            // Example: a 32x32 texture with padding 8 gives InnerRectangle (8, 8, 16, 16). Padding
            // of more than half the size makes the inner size negative.
            InnerRectangle = new Rect(padding, padding, TextureRectangle.width - padding * 2, TextureRectangle.height - padding * 2);
        }

        public void Initialize()
        {
            UVInnerRectangle = new Rect(InnerRectangle.x / TextureRectangle.width, InnerRectangle.y / TextureRectangle.height, InnerRectangle.width / TextureRectangle.width, InnerRectangle.height / TextureRectangle.height);
            // In UV space v rises from the bottom, so pieces 0 to 2 take the band above the inner
            // rectangle and pieces 6 to 8 the band below it. With the 32x32, padding 8 example,
            // UVInnerRectangle is (0.25, 0.25, 0.5, 0.5) and piece 0 is (0, 0.75, 0.25, 0.25).
            UVPieces[0] = new Rect(0, UVInnerRectangle.y + UVInnerRectangle.height, UVInnerRectangle.x, 1 - (UVInnerRectangle.height + UVInnerRectangle.y));
            UVPieces[1] = new Rect(UVInnerRectangle.x, UVInnerRectangle.y + UVInnerRectangle.height, UVInnerRectangle.width, 1 - (UVInnerRectangle.height + UVInnerRectangle.y));
            UVPieces[2] = new Rect(UVInnerRectangle.x + UVInnerRectangle.width, UVInnerRectangle.y + UVInnerRectangle.height, 1 - (UVInnerRectangle.width + UVInnerRectangle.x), 1 - (UVInnerRectangle.height + UVInnerRectangle.y));
            UVPieces[3] = new Rect(0, UVInnerRectangle.y, UVInnerRectangle.x, UVInnerRectangle.height);
            UVPieces[4] = new Rect(UVInnerRectangle.x, UVInnerRectangle.y, UVInnerRectangle.width, UVInnerRectangle.height);
            UVPieces[5] = new Rect(UVInnerRectangle.x + UVInnerRectangle.width, UVInnerRectangle.y, 1 - (UVInnerRectangle.width + UVInnerRectangle.x), UVInnerRectangle.height);
            UVPieces[6] = new Rect(0, 0, UVInnerRectangle.x, UVInnerRectangle.y);
            UVPieces[7] = new Rect(UVInnerRectangle.x, 0, UVInnerRectangle.width, UVInnerRectangle.y);
            UVPieces[8] = new Rect(UVInnerRectangle.x + UVInnerRectangle.width, 0, 1 - (UVInnerRectangle.width + UVInnerRectangle.x), UVInnerRectangle.y);

            _scale9List.Add(this);
        }

        public void Draw()
        {
            // The outer rows and columns keep the texture's border pixels, and the middle ones get
            // whatever Rectangle leaves. Example: a 100x60 Rectangle with the 32x32, padding 8
            // texture gives rows 8, 44, 8 and columns 8, 84, 8. A Rectangle smaller than the
            // borders makes the middle size negative.
            rowsHeight = new float[] 
            {
                InnerRectangle.y,
                Rectangle.height - (TextureRectangle.height - InnerRectangle.height),
                TextureRectangle.height - (InnerRectangle.height + InnerRectangle.y)
            };

            cellsWidth = new float[] { 
                InnerRectangle.x, 
                Rectangle.width - (TextureRectangle.width - InnerRectangle.width), 
                TextureRectangle.width - (InnerRectangle.width + InnerRectangle.x) 
            };

            plotter = new Vector2(Rectangle.x, Rectangle.y);

            for (int row = 0; row < 3; row++)
            {
                DrawRow(row);
            }
        }

        public void Draw(Rect rectangle)
        {
            this.Rectangle = rectangle;
            Draw();
        }

        protected void DrawRow(int rowIndex)
        {
            float rowHeight = rowsHeight[rowIndex];
            plotter.x = Rectangle.x;
            for (int cellIndex = 0; cellIndex < 3; cellIndex++)
            {
                DrawCell(cellIndex, rowIndex, rowHeight);
            }
            // Rows go downward because screen y grows downward in GUI drawing.
            plotter.y += rowHeight;
        }

        protected void DrawCell(int cellIndex, int rowIndex, float rowHeight)
        {
            // Row-major index into UVPieces; for example, row 1, cell 2 uses piece 5.
            int index = rowIndex * 3;
            float cellWidth = cellsWidth[cellIndex];
            if (ScaleMode == SliceMode.STRETCH)
            {
                DrawTexture(new Rect(plotter.x, plotter.y, cellWidth, rowHeight), Texture, UVPieces[index + cellIndex], Color);
            }
            else
            {
                // In REPEAT mode the four corners are drawn once at their own pixel size, while
                // the edges and centre are tiled.
                if ((cellIndex == 0 || cellIndex == 2) && rowIndex != 1)
                {
                    DrawTexture(new Rect(plotter.x, plotter.y, cellWidth, rowHeight), Texture, UVPieces[index + cellIndex], Color);
                }
                else
                {
                    DrawTextureTiled(new Rect(plotter.x, plotter.y, cellWidth, rowHeight), Texture, UVPieces[index + cellIndex], Color);                
                }
            }
            plotter.x += cellsWidth[cellIndex];
        }

        protected void DrawTexture(Rect area, Texture texture, Rect uvRect, Color color)
        {
            // Zero border offsets map the whole uvRect straight onto the area.
            Graphics.DrawTexture(area, Texture, uvRect, 0, 0, 0, 0, Color);
        }

        public void DrawTextureTiled(Rect area, Texture texture, Rect uvRect, Color color)
        {
            float areaWidth = area.width, areaHeight = area.height;
            // Each tile is the piece's size in texture pixels, laid out from plotter, which
            // DrawCell keeps at the area's corner.
            Rect drawingRect = new Rect(plotter.x, plotter.y, uvRect.width * Texture.width, uvRect.height * Texture.height);

            // Counting up to a fractional ratio includes one partial tile. Example: an area 84
            // wide with 16-pixel tiles runs i from 0 to 5, and the sixth tile is clipped to 4
            // pixels.
            for (int i = 0; i < areaWidth / drawingRect.width; i++)
            {
                for (int j = 0; j < areaHeight / drawingRect.height; j++)
                {
                    Rect subDrawingArea = new Rect(drawingRect.x + drawingRect.width * i, drawingRect.y + drawingRect.height * j, drawingRect.width, drawingRect.height);
                    Rect subUV = uvRect;
                    if (subDrawingArea.x + subDrawingArea.width > plotter.x + areaWidth)
                    {
                        // The clipped rect is narrowed and samples the matching part of uvRect, so
                        // the last tile is cropped.
                        subDrawingArea.width = plotter.x + areaWidth - subDrawingArea.x;
                        subUV.width = uvRect.width * subDrawingArea.width / drawingRect.width;
                    }
                    if (subDrawingArea.y + subDrawingArea.height > plotter.y + areaHeight)
                    {
                        subDrawingArea.height = plotter.y + areaHeight - subDrawingArea.y;
                        subUV.height = uvRect.height * subDrawingArea.height / drawingRect.height;
                        subUV.y = uvRect.y + uvRect.height - subUV.height;
                    }
                    DrawTexture(subDrawingArea, Texture, subUV, Color);
                }
            }
        }

        public void DrawUnityGUI(UnityEngine.Rect rectangle)
        {
            // The style is built once, so later changes to Texture or InnerRectangle do not reach
            // this path.
            if (_style == null)
            {
                _style = new GUIStyle();
                _style.normal = new GUIStyleState();
                _style.normal.background = Texture;
                _style.border = new RectOffset((int)InnerRectangle.x, (int)(TextureRectangle.width - (InnerRectangle.width + InnerRectangle.x)), (int)InnerRectangle.y, (int)(TextureRectangle.height - (InnerRectangle.height + InnerRectangle.y)));
            }
            Color color = GUI.backgroundColor;
            GUI.backgroundColor = this.Color;
            GUI.Box(rectangle, string.Empty, _style);
            // Restores the previous colour so the tint does not carry over to later GUI calls.
            GUI.backgroundColor = color;
        }

        protected int GetGreatestPowerOfTwo(int number)
        {
            // Rounds up to a power of two. Example: 100 gives log2 of about 6.64, ceiling 7 and
            // result 128, while 64 stays 64.
            return (int)Mathf.Pow(2, Mathf.Ceil(Mathf.Log(number, 2)));
        }

        public void Destroy()
        {
            // Without this call the sprite stays in the shared list and DrawAll keeps drawing it.
            _scale9List.Remove(this);
        }

        public enum SliceMode
        {
            STRETCH, REPEAT
        }
    }
}
