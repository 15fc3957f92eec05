/*
 * Draws one die face with SkiaSharp inside a Xamarin.Forms view and toggles a selected state on
 * touch. Each paint of the hosted canvas fits a centred square into the view, rebuilds the
 * background, outline and pip paints, then draws the shape chosen by ViewType. DrawSquare and
 * DrawTriangle read the shared rect and paints, so they only draw correctly when called from that
 * paint pass. Property setters do not repaint; Refresh, or a selecting touch, invalidates the
 * surface so the next paint uses the new values.
 */
using Plugin.MtAdmob;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.IO;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xd6.Styles;

namespace Xd6.Dice
{
    public class DiceView : ContentView
    {
        private SKPaint rectPaint;
        private SKPaint dotPaint;
        private SKPaint bgPaint;
        private readonly SKCanvasView canvasView;
        /// <summary>
        /// Recomputed at the start of every paint and then shrunk by the stroke width, so the
        /// outline stays inside the view.
        /// </summary>
        private SKRect rect;

        public DiceViewType ViewType { get; set; }
        public Color DiceColor { get; set; }
        public Color DiceBgColor { get; set; }
        public Color SelectedColor { get; set; } = Color.Green;
        public bool Selected { get; set; }
        public bool Selectable { get; set; }
        /// <summary>
        /// With resource, every paint sets both size requests to UIStyles.DiceHeight, giving a
        /// square view sized from screen width.
        /// </summary>
        public enum DiceScaleTo{ layout, resource}
        public DiceScaleTo ScaleTo{ get; set; }

        /// <summary>
        /// The first six members pick pip faces; PLUS draws a cross, D4 a triangle, and the
        /// remaining members draw nothing.
        /// </summary>
        public enum DiceViewType
        {
            D6_ONE, D6_TWO, D6_THREE, D6_FOUR, D6_FIVE, D6_SIX, PLUS, D3, D4, D6, D8, D10, D12, D20
        }
        public event EventHandler Touched;

        public DiceView()
        {
            canvasView = new SKCanvasView();
            canvasView.PaintSurface += OnCanvasViewPaintSurface;
            // The canvas only raises Touch while EnableTouchEvents is true.
            canvasView.EnableTouchEvents = true;
            Content = canvasView;
            canvasView.Touch += OnTouch;

            Selected = false;
            Selectable = false;
        }

        private void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;
            // Clearing wipes the last frame, so the cases that draw nothing leave the view blank.
            canvas.Clear();

            // The square's side is the smaller view dimension; for a 300 by 200 surface it is 200.
            if (info.Width >= info.Height)
            { rect = SKRect.Create(info.Height, info.Height); }
            else
            { rect = SKRect.Create(info.Width, info.Width); }

            // Centres the square: for 300 by 200 it moves by (150 - 100, 100 - 100), that is (50,
            // 0).
            rect.Offset(new SKPoint((info.Width / 2f) - (rect.Width / 2), (info.Height / 2f) - (rect.Height / 2)));


            if (ScaleTo == DiceScaleTo.resource)
            {
                HeightRequest = UIStyles.DiceHeight;
                WidthRequest = UIStyles.DiceHeight;
            }

            // Selection recolours the outline and pips only; the background always uses
            // DiceBgColor.
            var usecolor = (Selected) ? SelectedColor : DiceColor;
            // SKPaint holds native memory, so the paints from the last frame are disposed before
            // new ones replace them.
            bgPaint?.Dispose();
            rectPaint?.Dispose();
            dotPaint?.Dispose();
            bgPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = DiceBgColor.ToSKColor(),
                IsAntialias = true
            };
            rectPaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = usecolor.ToSKColor(),
                StrokeWidth = rect.Width / 20,
                IsAntialias = true
            };
            dotPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = usecolor.ToSKColor(),
                IsAntialias = true
            };

            var strokeWidth = rectPaint.StrokeWidth;
            // Insetting by the full stroke width keeps the half of the stroke that falls outside
            // the edge within the view; a 200 square becomes 180.
            rect.Inflate(-strokeWidth, -strokeWidth);
            var x = rect.Left + rect.Width / 2;
            var y = rect.Top + rect.Height / 2;
            // pipOffset is the distance of the outer pips from the centre. For 180 it is 45 and the
            // pip radius is 18.
            var pipOffset = rect.Width / 4;
            var pipRadius = rect.Height / 10;

            // Pips sit on a 3 by 3 grid built from the centre plus or minus pipOffset on each
            // axis.
            switch (ViewType)
            {
                case DiceViewType.D6_ONE:
                    DrawSquare(canvas, info);
                    canvas.DrawCircle(x, y, pipRadius, dotPaint);
                    break;
                case DiceViewType.D6_TWO:
                    DrawSquare(canvas, info);
                    // Two uses the top-left to bottom-right diagonal; three below uses the other
                    // diagonal plus the centre.
                    canvas.DrawCircle(x - pipOffset, y - pipOffset, pipRadius, dotPaint);
                    canvas.DrawCircle(x + pipOffset, y + pipOffset, pipRadius, dotPaint);
                    break;
                case DiceViewType.D6_THREE:
                    DrawSquare(canvas, info);
                    canvas.DrawCircle(x - pipOffset, y + pipOffset, pipRadius, dotPaint);
                    canvas.DrawCircle(x, y, pipRadius, dotPaint);
                    canvas.DrawCircle(x + pipOffset, y - pipOffset, pipRadius, dotPaint);
                    break;
                case DiceViewType.D6_FOUR:
                    DrawSquare(canvas, info);
                    canvas.DrawCircle(x - pipOffset, y - pipOffset, pipRadius, dotPaint);
                    canvas.DrawCircle(x - pipOffset, y + pipOffset, pipRadius, dotPaint);
                    canvas.DrawCircle(x + pipOffset, y - pipOffset, pipRadius, dotPaint);
                    canvas.DrawCircle(x + pipOffset, y + pipOffset, pipRadius, dotPaint);
                    break;
                case DiceViewType.D6_FIVE:
                    DrawSquare(canvas, info);
                    canvas.DrawCircle(x - pipOffset, y - pipOffset, pipRadius, dotPaint);
                    canvas.DrawCircle(x - pipOffset, y + pipOffset, pipRadius, dotPaint);
                    canvas.DrawCircle(x + pipOffset, y - pipOffset, pipRadius, dotPaint);
                    canvas.DrawCircle(x + pipOffset, y + pipOffset, pipRadius, dotPaint);
                    canvas.DrawCircle(x, y, pipRadius, dotPaint);
                    break;
                case DiceViewType.D6_SIX:
                    DrawSquare(canvas, info);
                    canvas.DrawCircle(x - pipOffset, y - pipOffset, pipRadius, dotPaint);
                    canvas.DrawCircle(x - pipOffset, y + pipOffset, pipRadius, dotPaint);
                    canvas.DrawCircle(x + pipOffset, y - pipOffset, pipRadius, dotPaint);
                    canvas.DrawCircle(x + pipOffset, y + pipOffset, pipRadius, dotPaint);
                    // Six is the four corners plus the middle of the left and right columns.
                    canvas.DrawCircle(x + pipOffset, y, pipRadius, dotPaint);
                    canvas.DrawCircle(x - pipOffset, y, pipRadius, dotPaint);
                    break;
                case DiceViewType.PLUS:
                    DrawSquare(canvas, info);
                    // The cross uses rectPaint, so its bars share the outline's width and colour.
                    canvas.DrawLine(new SKPoint(x - pipOffset, y), new SKPoint(x + pipOffset, y), rectPaint);
                    canvas.DrawLine(new SKPoint(x, y + pipOffset), new SKPoint(x, y - pipOffset), rectPaint);
                    break;
                case DiceViewType.D4:
                    // The triangle is stroked only, with no background fill.
                    DrawTriangle(canvas, info);
                    break;
                case DiceViewType.D3:
                case DiceViewType.D6:
                case DiceViewType.D8:
                case DiceViewType.D10:
                case DiceViewType.D12:
                case DiceViewType.D20:
                    break;
                // Every named member has its own case, so this branch runs only for a ViewType
                // cast from an integer outside the enum.
                default:
                    canvas.DrawCircle(x, y, pipRadius, dotPaint);
                    break;
            }
        }

        public void OnTouch(object sender, SKTouchEventArgs e)
        {
            // With no Touched subscriber a touch does nothing, even when Selectable is true.
            if (Touched != null)
            {
                if (e.InContact && Selectable)
                {
                    // Selected flips before Touched is raised so handlers see the new state, then
                    // the surface repaints in the new colour.
                    Selected = !Selected;
                    Touched(this, EventArgs.Empty);
                    canvasView.InvalidateSurface();
                }
            }
        }
        /// <summary>
        /// Call after changing ViewType, colours or Selected in code, since those setters do not
        /// repaint.
        /// </summary>
        public void Refresh()
        {
            canvasView.InvalidateSurface();
        }
        
        public void DrawSquare(SKCanvas canvas, SKImageInfo info)
        {
            // The corner radius is a fifth of the smaller surface dimension, taken from info
            // rather than the inset rect; 300 by 200 gives 40.
            var cornerRadius = (info.Height < info.Width) ? info.Height / 5f : info.Width / 5f;
            canvas.DrawRoundRect(rect, cornerRadius, cornerRadius, bgPaint);
            canvas.DrawRoundRect(rect, cornerRadius, cornerRadius, rectPaint);
        }

        public void DrawTriangle(SKCanvas canvas, SKImageInfo info)
        {
            var path = new SKPath { FillType = SKPathFillType.EvenOdd };
            // Points follow rect, so the triangle is centred and inset like the square.
            path.MoveTo(rect.MidX, rect.Top);
            path.LineTo(rect.Right, rect.Bottom);
            path.LineTo(rect.Left, rect.Bottom);
            path.LineTo(rect.MidX, rect.Top);
            path.Close();
            canvas.DrawPath(path, rectPaint);
            // Frees the native path once it has been drawn.
            path.Dispose();
        }

    }
}
