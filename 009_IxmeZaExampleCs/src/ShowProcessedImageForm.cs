using System.Drawing;
using System.Windows.Forms;

namespace IxmeZaExample_Cs
{
    /// <summary>
    /// Shows the image that the segmentation returned, under the given title, scaled to fit the
    /// window.
    /// </summary>
    public class ShowProcessedImageForm : Form
    {
        public ShowProcessedImageForm(Bitmap processedImage, string title)
        {
            this.Text = title;
            this.ClientSize = new Size(500, 500);
            PictureBox picture = new PictureBox();
            picture.Dock = DockStyle.Fill;
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            picture.Image = processedImage;
            this.Controls.Add(picture);
        }
    }
}
