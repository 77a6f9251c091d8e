// Stand-in for FairyGUI's display layer (FairyGUI can't be had): DisplayObject, Container, Stage,
// NTexture, TextFormat, TextField, Emoji and UpdateContext. Plain objects that keep their values
// and draw nothing.
using UnityEngine;

namespace FairyGUI
{
    public class DisplayObject : EventDispatcher
    {
        public DisplayObject()
        {
            scale = new Vector2(1, 1);
        }

        public Vector2 scale { get; set; }
        public bool isDisposed { get; private set; }

        public virtual void Dispose()
        {
            isDisposed = true;
        }
    }

    public class Container : DisplayObject
    {
    }

    /// <summary>
    /// The single stage. isTouchOnUI is set by hosts and tests (no touch input is read here).
    /// </summary>
    public class Stage : Container
    {
        static Stage s_inst;

        public static Stage inst
        {
            get
            {
                if (s_inst == null)
                    s_inst = new Stage();
                return s_inst;
            }
        }

        public static bool isTouchOnUI { get; set; }
    }

    /// <summary>
    /// A texture as FairyGUI hands it around: the engine texture plus a use count that the owners
    /// keep themselves.
    /// </summary>
    public class NTexture
    {
        public int refCount;

        public NTexture(Texture texture)
        {
            nativeTexture = texture;
        }

        public Texture nativeTexture { get; private set; }
        public bool disposed { get; private set; }
        public int width { get { return nativeTexture != null ? nativeTexture.width : 0; } }
        public int height { get { return nativeTexture != null ? nativeTexture.height : 0; } }

        /// <summary>
        /// Drops the engine texture; the NTexture stays usable as an empty one.
        /// </summary>
        public void Dispose()
        {
            nativeTexture = null;
            disposed = true;
        }
    }

    public class UpdateContext
    {
    }

    /// <summary>
    /// Only handed around: nothing reads a format's values.
    /// </summary>
    public class TextFormat
    {
    }

    public class TextField : DisplayObject
    {
        public string text = string.Empty;
        public TextFormat textFormat = new TextFormat();
    }

    /// <summary>
    /// A picture for one character code in rich text (see RichTextField.emojies); only its type is used.
    /// </summary>
    public class Emoji
    {
    }
}
