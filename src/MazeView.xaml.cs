/*
 * Shows the maze image scaled with nearest-neighbour sampling and places a cross over the cell
 * given by X and Y. When ImageBytes changes, the bytes are decoded, the pixel size is recorded and
 * the cross is placed again. Changes to X or Y and canvas resizes compute the cross position from
 * the cell, the image pixel size and the canvas size. Until an image has loaded the pixel size is
 * zero, and the cross is not moved.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MazeServer
{
    public partial class MazeView : UserControl
    {
        /// <summary>
        /// Pixel size of the last decoded image; it stays zero until one loads, and the X and Y
        /// handlers then return early.
        /// </summary>
        int imgWidth;
        int imgHeight;

        #region Dependency Properties

        public byte[] ImageBytes
        {
            get { return GetValue(ImageBytesProperty) as byte[]; }
            set { SetValue(ImageBytesProperty, value); }
        }

        public static readonly DependencyProperty ImageBytesProperty = DependencyProperty.Register("ImageBytes", typeof(byte[]), typeof(MazeView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, ImageBytesPropertyChanged));

        /// <summary>
        /// X and Y are placed again after loading because the new image may have a different pixel
        /// size; both handlers ignore the event args passed on.
        /// </summary>
        private static void ImageBytesPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            MazeView mazeView = source as MazeView;
            mazeView.ImageBytesChangedPropertyChanged();
            XPropertyChanged(source, e);
            YPropertyChanged(source, e);
        }

        public int X
        {
            get { return (int)GetValue(XProperty); }
            set { SetValue(XProperty, value); }
        }

        public static readonly DependencyProperty XProperty = DependencyProperty.Register("X", typeof(int), typeof(MazeView), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.None, XPropertyChanged));

        private static void XPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            MazeView mazeView = source as MazeView;
            if (mazeView.imgWidth == 0)
                return;
            // The cell centre as a fraction of the image width, scaled to the canvas: X 1 in a
            // 10-pixel-wide image on a 200-wide canvas gives 1.5 / 10 * 200 = 30.
            Canvas.SetLeft(mazeView.cross, (mazeView.X + 0.5) / mazeView.imgWidth * mazeView.canvas.ActualWidth);
        }


        public int Y
        {
            get { return (int)GetValue(YProperty); }
            set { SetValue(YProperty, value); }
        }

        public static readonly DependencyProperty YProperty = DependencyProperty.Register("Y", typeof(int), typeof(MazeView), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.None, YPropertyChanged));

        private static void YPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            MazeView mazeView = source as MazeView;
            if (mazeView.imgHeight == 0)
                return;
            // Same scaling vertically: Y 2 in a 10-pixel-high image on a 100-high canvas gives 2.5
            // / 10 * 100 = 25.
            Canvas.SetTop(mazeView.cross, (mazeView.Y + 0.5) / mazeView.imgHeight * mazeView.canvas.ActualHeight);
        }

        #endregion

        public MazeView()
        {
            InitializeComponent();
            // Nearest-neighbour scaling keeps each maze pixel a sharp block when the image is
            // enlarged.
            RenderOptions.SetBitmapScalingMode(image, BitmapScalingMode.NearestNeighbor);
        }

        public void ImageBytesChangedPropertyChanged()
        {
            SetImageDispatched(ImageBytes);
        }

        private byte[] currentImageData;

        private void SetImageDispatched(byte[] imageData)
        {
            SetImage(imageData);
        }

        private void SetImage(byte[] imageData)
        {
            // Returns early when the new bytes match the current ones by content, or when both are
            // null, so setting the same map again does not decode it again.
            if ((currentImageData != null && imageData != null && imageData.SequenceEqual(currentImageData)) || (currentImageData == null && imageData == null))
                return;
            currentImageData = imageData;

            // Null or empty data is stored as current but leaves the shown image and the recorded
            // size unchanged.
            if (imageData != null && imageData.Length > 0)
            {
                var bitmap = BitmapHelper.GetBitmap(imageData);
                image.Source = bitmap;
                imgWidth = bitmap.PixelWidth;
                imgHeight = bitmap.PixelHeight;
            }
        }

        private void canvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Canvas size is part of the placement formula, so the cross is placed again on every
            // resize.
            XPropertyChanged(this, new DependencyPropertyChangedEventArgs());
            YPropertyChanged(this, new DependencyPropertyChangedEventArgs());
        }
    }
}
