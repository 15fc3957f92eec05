/*
 * Sets up an offscreen SkiaSharp canvas view and hooks its paint event. Each paint builds a
 * filled, antialiased background paint from DiceBgColor. No other drawing state is set here.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xd6.Styles;

namespace Xd6.Dice
{
    public class DiceDraw
    {
        private readonly SKCanvasView canvasView;
        private SKPaint rectPaint;
        private SKPaint dotPaint;
        private SKPaint bgPaint;
        public Color DiceBgColor { get; set; }

        public DiceDraw()
        {
            canvasView = new SKCanvasView();
            canvasView.PaintSurface += OnCanvasViewPaintSurface;
        }

        // Handler for PaintSurface event

        private void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas ScreenCanvas = surface.Canvas;

            // DiceBgColor is read at paint time, so a colour change only shows on the next paint.
            bgPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = DiceBgColor.ToSKColor(),
                IsAntialias = true
            };
        }

        public void GetImage()
        {
        }
    }
}
