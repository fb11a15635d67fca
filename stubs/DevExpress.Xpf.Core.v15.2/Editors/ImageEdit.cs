// Stand-in for DevExpress.Xpf.Editors.ImageEdit (DevExpress WPF 15.2): an editor whose value is an image. A
// derived editor loads a picture in LoadCore, which the editor's load button (a renderer's job) calls, and
// hands it to the editor through EditStrategy. EditorLocalizer gives the file-dialog filter for pictures.
using System.Windows.Media;

namespace DevExpress.Xpf.Editors
{
    public class ImageEdit : BaseEdit
    {
        public ImageEdit()
        {
            EditStrategy = new ImageEditStrategy(this);
        }

        /// <summary>The image the editor holds, or null.</summary>
        protected ImageSource Image => EditValue as ImageSource;

        protected ImageEditStrategy EditStrategy { get; }

        protected virtual void LoadCore()
        {
        }
    }

    public class ImageEditStrategy
    {
        readonly ImageEdit editor;

        internal ImageEditStrategy(ImageEdit editor)
        {
            this.editor = editor;
        }

        public void SetImage(ImageSource image) => editor.EditValue = image;
    }

    public enum EditorStringId
    {
        ImageEditFilter
    }

    public static class EditorLocalizer
    {
        public static string GetString(EditorStringId id)
        {
            switch (id)
            {
                case EditorStringId.ImageEditFilter:
                    return "Imagens (*.bmp;*.jpg;*.jpeg;*.gif;*.png)|*.bmp;*.jpg;*.jpeg;*.gif;*.png|Todos os arquivos (*.*)|*.*";
                default:
                    return id.ToString();
            }
        }
    }
}
