using System;
using System.Drawing;
using RockPaperScissors.ClientGUI.Properties;

namespace RockPaperScissors.ClientGUI
{
    /// <summary>
    /// The move images every PlayerUI shows, indexed by move: rock, paper, scissors. A winner's
    /// image has a gold frame.
    /// </summary>
    public class PlayerUISharedResource
    {
        public readonly Image[] ImageNotWinning;
        public readonly Image[] ImageWinner;

        public PlayerUISharedResource()
        {
            ImageNotWinning = new Image[] { Resources.pictureBoxR_Image, Resources.pictureBoxP_Image, Resources.pictureBoxC_Image };
            ImageWinner = Array.ConvertAll(ImageNotWinning, Framed);
        }

        private static Image Framed(Image aImage)
        {
            Bitmap lImage = new Bitmap(aImage);
            using (Graphics lGraphics = Graphics.FromImage(lImage))
            using (Pen lPen = new Pen(Color.Gold, 4))
            {
                lGraphics.DrawRectangle(lPen, 2, 2, lImage.Width - 4, lImage.Height - 4);
            }
            return lImage;
        }
    }
}
