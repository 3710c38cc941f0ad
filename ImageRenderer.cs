using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Chart에 들어가는 Image 등의 처리 동작을 위한 class
/// 
/// Draws an image with a gradient of colors in an inputted rectangle.
/// Returns the image drawn with the gradient of colors.
/// </summary>
public sealed class ImageRenderer
{
    public enum ImagePosition
    {
        TopLeft,
        TopCenter,
        TopRight,

        MiddleLeft,
        MiddleCenter,
        MiddleRight,

        BottomLeft,
        BottomCenter,
        BottomRight
    }

    private Bitmap formImage;
    private Bitmap originImage;
    private Bitmap resultImage;

    private bool needImage;
    private bool needResize;

    private Color startRGB;
    private Color endRGB;

    private int scalePercent;

    public ImageRenderer() { }

    /// <summary>
    /// Only drops references; the bitmaps are not disposed here.
    /// </summary>
    ~ImageRenderer()
    {
        formImage = null;
        resultImage = null;
    }

    /// <summary>
    /// changes the default image.
    /// 
    /// default image shows on the chart.
    /// </summary>
    /// <param name="backImg">image for show on the chart.</param>
    public void SetSourceImage(Bitmap backImg)
    {
        this.formImage = backImg;
        this.originImage = backImg;
        this.needImage = true;
    }

    /// <summary>
    /// sets whether the default image is resized to fit the rectangle.
    /// 
    /// default image shows on the chart.
    /// </summary>
    /// <param name="toResizing">true if the image is resized to fit the rectangle.</param>
    public void SetScaleToFit(bool toResizing)
    {
        this.needResize = toResizing;
    }

    /// <summary>
    /// changes the default RGB.
    /// 
    /// default RGB is a background color of the chart.
    /// </summary>
    /// <param name="start">start color value of gradient property</param>
    /// <param name="end">end color value of gradient property</param>
    public void SetGradient(Color start, Color end)
    {
        this.startRGB = start;
        this.endRGB = end;
    }

    /// <summary>
    /// resizes the default image when one is set. The image as set is scaled each time, and
    /// the copy made by the previous call is released.
    /// </summary>
    /// <param name="percent">% value.</param>
    private void ScaleSourceImage(int percent)
    {
        if (this.needImage)
        {
            Bitmap scaled = this.ScaleBitmap(originImage, percent);
            if (formImage != originImage)
            {
                formImage.Dispose();
            }
            formImage = scaled;
        }
    }

    /// <summary>
    /// changing the scale of the image.
    /// </summary>
    /// <param name="value">% value of the fitted image size.</param>
    public void SetScalePercent(int value)
    {
        this.scalePercent = value;
    }

    /// <summary>
    /// Draws a gradient of colors in a rectangle of the given size
    /// and places the default image on it.
    /// </summary>
    /// <param name="width">width of the rectangle.</param>
    /// <param name="height">height of the rectangle.</param>
    /// <param name="position">String value of the image position.</param>
    /// <returns>Output image of the gradient with the default image.</returns>
    public Bitmap RenderImage(int width, int height, string position)
    {
        // A zero size returns null, so callers must handle null. Negative sizes are not caught
        // here and make the Bitmap constructor throw.
        if ((width == 0) || (height == 0))
        {
            return null;
        }

        this.resultImage = new Bitmap(width, height);
        // resultImage is a new bitmap on every call, and the caller takes ownership.
        Graphics realImage = Graphics.FromImage(this.resultImage);

        //drawing the rectangle.
        Rectangle r = new Rectangle(0, 0, this.resultImage.Width, this.resultImage.Height);

        //The creation of the image as well as the gradient
        LinearGradientBrush linearGradientBrush = new LinearGradientBrush(r, this.startRGB, this.endRGB, LinearGradientMode.Vertical);
        realImage.FillRectangle(linearGradientBrush, r);
        linearGradientBrush.Dispose();

        //re-sizing.
        if (this.needImage)
        {
            // re-sizing
            if (this.needResize)
            {
                // get proper size for resize.
                int properSize;
                int beforeWidth, beforeHeight;
                double needResizedForWidth, needResizedForHeight;

                beforeWidth = this.resultImage.Width;
                beforeHeight = this.resultImage.Height;
                needResizedForWidth = (double)beforeWidth / originImage.Width;
                needResizedForHeight = (double)beforeHeight / originImage.Height;

                // The smaller ratio keeps the whole image inside the rectangle. Example: a 400x300
                // target with a 200x200 image gives ratios 2.0 and 1.5; with scalePercent 50,
                // properSize = 75, which is the percent passed on.
                if (needResizedForWidth < needResizedForHeight)
                {
                    properSize = (int)(needResizedForWidth * this.scalePercent);
                }
                else
                {
                    properSize = (int)(needResizedForHeight * this.scalePercent);
                }

                // resize.
                this.ScaleSourceImage(properSize);
            }

            // positioning.
            ImagePosition realPosition = this.ParseAlignment(position);

            switch (realPosition)
            {
                case ImagePosition.TopLeft:
                    // Offsets use integer division. An image larger than the target gives negative
                    // offsets and is clipped.
                    realImage.DrawImage(this.formImage, 0, 0);
                    break;
                case ImagePosition.TopCenter:
                    realImage.DrawImage(this.formImage, (this.resultImage.Width / 2) - (this.formImage.Width / 2), 0);
                    break;
                case ImagePosition.TopRight:
                    realImage.DrawImage(this.formImage, this.resultImage.Width - this.formImage.Width, 0);
                    break;

                case ImagePosition.MiddleLeft:
                    realImage.DrawImage(this.formImage, 0, (this.resultImage.Height / 2) - (this.formImage.Height / 2));
                    break;
                case ImagePosition.MiddleCenter:
                    realImage.DrawImage(this.formImage, (this.resultImage.Width / 2) - (this.formImage.Width / 2), (this.resultImage.Height / 2) - (this.formImage.Height / 2));
                    break;
                case ImagePosition.MiddleRight:
                    realImage.DrawImage(this.formImage, this.resultImage.Width - this.formImage.Width, (this.resultImage.Height / 2) - (this.formImage.Height / 2));
                    break;

                case ImagePosition.BottomLeft:
                    realImage.DrawImage(this.formImage, 0, this.resultImage.Height - this.formImage.Height);
                    break;
                case ImagePosition.BottomCenter:
                    realImage.DrawImage(this.formImage, (this.resultImage.Width / 2) - (this.formImage.Width / 2), this.resultImage.Height - this.formImage.Height);
                    break;
                case ImagePosition.BottomRight:
                    realImage.DrawImage(this.formImage, this.resultImage.Width - this.formImage.Width, this.resultImage.Height - this.formImage.Height);
                    break;
                default:
                    realImage.DrawImage(this.formImage, 0, 0);
                    break;
            }
        }

        realImage.Dispose();
        return this.resultImage;
    }

    /// <summary>
    /// resizes an image by a percent value.
    /// </summary>
    /// <param name="originImg">default image to be resized.</param>
    /// <param name="checkOpacity">% value.</param>
    /// <returns>the resized image.</returns>
    public Bitmap ScaleBitmap(Bitmap originImg, int checkOpacity)
    {
        int width = originImg.Width;
        int height = originImg.Height;

        //calculate new width and height based on percent.
        int newWidth, newHeight;
        // This simplifies to checkOpacity / 100. Example: 75 on 200x100 gives 150x75. Each side
        // keeps at least one pixel, since a zero-sized Bitmap throws.
        double newSize = (width * checkOpacity / 100.00) / width;
        newWidth = Math.Max(1, (int)(newSize * width));
        newHeight = Math.Max(1, (int)(newSize * height));

        //convert image resolution
        Bitmap imgOpac = new Bitmap(newWidth, newHeight);
        using (Graphics graphicsHandle = Graphics.FromImage(imgOpac))
        {
            graphicsHandle.InterpolationMode = InterpolationMode.HighQualityBicubic;
            graphicsHandle.SmoothingMode = SmoothingMode.HighQuality;
            graphicsHandle.DrawImage(originImg, 0, 0, newWidth, newHeight);
        }

        return imgOpac;
    }

    /// <summary>
    /// this method check the image position.
    /// </summary>
    /// <param name="text">String value of the image position.</param>
    /// <returns>the image position.</returns>
    public ImagePosition ParseAlignment(string text)
    {
        // Throws on null. Matching ignores case, and any unknown text falls back to TopLeft, as
        // does "left".
        text = text.ToLower();

        switch (text)
        {
            case "left":
                {
                    return ImagePosition.TopLeft;
                }
            case "center":
                {
                    return ImagePosition.TopCenter;
                }
            case "right":
                {
                    return ImagePosition.TopRight;
                }
            case "right_mid":
                {
                    return ImagePosition.MiddleRight;
                }
            case "right_bot":
                {
                    return ImagePosition.BottomRight;
                }
            case "center_bot":
                {
                    return ImagePosition.BottomCenter;
                }
            case "left_bot":
                {
                    return ImagePosition.BottomLeft;
                }
            case "left_mid":
                {
                    return ImagePosition.MiddleLeft;
                }
            case "center_mid":
                {
                    return ImagePosition.MiddleCenter;
                }
            default:
                return ImagePosition.TopLeft;
        }
    }
}
