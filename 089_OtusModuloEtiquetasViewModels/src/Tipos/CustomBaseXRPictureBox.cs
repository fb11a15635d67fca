/*
 * Image control for a label that places a picture at a Polegada-converted position and size,
 * stretches it to that box and redraws it at the requested opacity.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public class CustomBaseXRPictureBox : XRPictureBox
    {
        public CustomBaseXRPictureBox(decimal posicaoX,
           decimal posicaoY, decimal largura,
           decimal altura, float opacidade,Image imagem)
        {
			Image = SetImageOpacity(imagem, opacidade);
			// Position keeps fractional values, while the size below is rounded by ToInt first.
			LocationF = new PointF((float)new Polegada(posicaoX).Valor, (float)new Polegada(posicaoY).Valor);
			SizeF = new SizeF(new Polegada(largura).ToInt(),new Polegada(altura).ToInt());
			Sizing = ImageSizeMode.StretchImage;
        }

		/// <summary>
		/// Draws the image onto a new bitmap of the same pixel size through a color matrix whose
		/// Matrix33 scales alpha, so 0.5 halves each pixel's alpha and 1 leaves it unchanged. Any
		/// exception returns the original image unaltered.
		/// </summary>
		protected Image SetImageOpacity(Image image,float opacity)
		{
			try
			{
				var bmp = new Bitmap(image.Width, image.Height);
				using (Graphics gfx = Graphics.FromImage(bmp))
				{
					var matrix = new ColorMatrix();
					matrix.Matrix33 = opacity;
					var attributes = new ImageAttributes();
					attributes.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
					gfx.DrawImage(image, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
				}
				return bmp;
			}
			catch (Exception)
			{
				return image;
			}

		}
    }
}
