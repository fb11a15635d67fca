/*
 * Replaces the image editor's load step so that a picked file is shrunk and re-encoded before the
 * editor receives it. LoadCore calls LoadImage, which gives up when the app is browser-hosted.
 * Otherwise LoadImageCore shows an open-file dialog, passes the chosen stream to ResizeImage and
 * turns the returned bytes into an ImageSource for the edit strategy. ResizeImage picks a bounding
 * box from the control's Tag and scales with ScaleImage. It writes PNG when the source pixel
 * format carries alpha, otherwise JPEG at quality 70, and any exception there shows a message and
 * cancels the load.
 */
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using InterpolationMode = System.Drawing.Drawing2D.InterpolationMode;

namespace Otus.Infraestrutura.Behavior
{
    public class ImageEditLimitSize : ImageEdit
    {
        protected override void LoadCore()
        {
            if (Image == null)
                return;
            var source = LoadImage();
            // A null source means the dialog was cancelled, the app is browser-hosted or resizing
            // failed, and in each case the editor is left unchanged.
            if (source != null)
                EditStrategy.SetImage(source);
        }

        ImageSource LoadImage()
        {
            if (BrowserInteropHelper.IsBrowserHosted)
                return null;
            return LoadImageCore();
        }

        ImageSource LoadImageCore()
        {
            var ofd = new OpenFileDialog { Filter = EditorLocalizer.GetString(EditorStringId.ImageEditFilter) };
            var result = ofd.ShowDialog();
            // ShowDialog returns a nullable bool, and both null and false mean no file was chosen.
            if (result == false || result == null)
                return null;

            // The file stream is disposed once ResizeImage has written the scaled copy into its
            // own MemoryStream.
            using (var stream = ofd.OpenFile())
            {
                MemoryStream img = ResizeImage(stream);
                // Null here means ResizeImage caught an exception and has already shown its
                // message.
                if (img.IsNull())
                    return null;

                return ImageHelper.CreateImageFromStream(new MemoryStream(img.GetDataFromStream()));
            }
        }

        private MemoryStream ResizeImage(Stream stream)
        {

            try
            {
                using (var newImage = System.Drawing.Image.FromStream(stream))
                {

                    int maxWidth;
                    int maxHeight;

                    // A Tag equal to "MenusRapidos" selects a 200x200 box, and any other Tag,
                    // including null or a non-string, selects 400x400.
                    string teste = Tag as string;
                    if (teste == "MenusRapidos")
                    {
                        maxWidth = 200;
                        maxHeight = 200;
                    }
                    else
                    {
                        maxWidth = 400;
                        maxHeight = 400;
                    }

                    // The scaled bitmap is disposed after encoding, but ms is not, because it is
                    // returned to the caller.
                    using (var scaledImage = ScaleImage(newImage, maxWidth, maxHeight))
                    {
                        var ms = new MemoryStream();
                        ImageCodecInfo encoder;
                        // Sources whose pixel format has alpha bits go to PNG so transparency
                        // survives, since JPEG has no alpha channel.
                        if (newImage.PixelFormat.HasFlag(System.Drawing.Imaging.PixelFormat.Alpha)
                            || newImage.PixelFormat.HasFlag(System.Drawing.Imaging.PixelFormat.PAlpha)
                            || newImage.PixelFormat.HasFlag(System.Drawing.Imaging.PixelFormat.Format32bppArgb)
                            || newImage.PixelFormat.HasFlag(System.Drawing.Imaging.PixelFormat.Format32bppPArgb)
                            || newImage.PixelFormat.HasFlag(System.Drawing.Imaging.PixelFormat.Format64bppArgb)
                            || newImage.PixelFormat.HasFlag(System.Drawing.Imaging.PixelFormat.Format64bppPArgb))
                        {
                            encoder = GetEncoder(System.Drawing.Imaging.ImageFormat.Png);
                            scaledImage.Save(ms, encoder, null);
                        }
                        else
                        {
                            encoder = GetEncoder(System.Drawing.Imaging.ImageFormat.Jpeg);
                            // A single encoder parameter sets JPEG quality to 70 on the 0–100
                            // scale.
                            var encoderParameters = new EncoderParameters(1)
                            {
                                Param =
                                {
                                    [0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 70L)
                                }
                            };
                            scaledImage.Save(ms, encoder, encoderParameters);
                        }
                        // The stream is rewound so the caller reads from byte 0 rather than from
                        // the end of what was written.
                        ms.Position = 0;

                        return ms;
                    }
                }
            }
            catch (Exception)
            {
                // The same size message appears for any failure, for example a non-image file that
                // makes Image.FromStream throw.
                DialogoFactory.MostrarDialogoConfirma("O tamanho da imagem selecionada excede o limite permitido.", false, HorizontalAlignment.Center);
                return null;
            }
        }


        /// <summary>
        /// Scales an image to fit inside the given width/height with proportional scaling
        /// </summary>
        public static System.Drawing.Image ScaleImage(System.Drawing.Image image, int maxWidth, int maxHeight)
        {
            var ratioX = (double)maxWidth / image.Width;
            var ratioY = (double)maxHeight / image.Height;
            // The smaller ratio keeps both sides inside the box: 1000x500 into 400x400 gives
            // ratioX 0.4 and ratioY 0.8, so the ratio is 0.4 and the result is 400x200. A 100x50
            // source gives a ratio of 4 and is enlarged to 400x200.
            var ratio = Math.Min(ratioX, ratioY);

            // The int casts truncate, so a very thin source can yield a zero side, which makes the
            // Bitmap constructor throw; ResizeImage catches that.
            var newWidth = (int)(image.Width * ratio);
            var newHeight = (int)(image.Height * ratio);

            // The caller owns the returned bitmap and must dispose it.
            var newImage = new Bitmap(newWidth, newHeight);

            using (var graphics = Graphics.FromImage(newImage))
            {
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                // Drawing from 0,0 at the new size fills the whole bitmap with the resampled
                // image.
                graphics.DrawImage(image, 0, 0, newWidth, newHeight);
            }

            return newImage;
        }

        private static ImageCodecInfo GetEncoder(System.Drawing.Imaging.ImageFormat format)
        {
            // The encoder is matched by comparing its FormatID with the format's Guid, and the
            // result is null when no installed encoder matches.
            return ImageCodecInfo.GetImageEncoders().FirstOrDefault(codec => codec.FormatID == format.Guid);
        }
    }
}
