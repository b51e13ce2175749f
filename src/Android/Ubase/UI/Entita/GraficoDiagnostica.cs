/*
 * Draws a diagnostic chart onto a bitmap: a grey grid with ticks at 0, 25, 50, 75 and 100, then
 * two polylines, red for current and dark blue for threshold, plotted against position. Genera
 * creates the bitmap if none is passed and draws the axes with GeneraAssi. It then walks the
 * samples, pairing each with the previous one, and calls DisegnaPunto once per series for each
 * pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using TELVIDEX.Ubase.Entita;

namespace TELVIDEX.Android.Ubase.UI.Entita
{
    public class GraficoDiagnostica
    {
        public static void Genera(ref Bitmap output, IEnumerable<DiagnosticaMotore> valori, int width, int height)
        {
            // Zero size or no samples returns before anything is drawn, leaving output as it was.
            if (width == 0 || height == 0 || valori == null || valori.Count() == 0) return;
            if (output == null)
                output = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb4444);

            var canvas = new Canvas(output);
            // Dividing by 100.01 rather than 100 keeps the value 100 just inside the bitmap: with
            // height 200, deltaY ≈ 1.9998, so 100 maps to y ≈ 0.02 instead of 0.
            var deltaY = height / 100.01f;
            var deltax = width / 100.01f;
            GeneraAssi(width, height, canvas, deltax, deltaY);

            var paint = new Paint();
            // Seeding the "last" values with the first sample makes the first iteration draw a
            // zero-length segment.
            var item = valori.First();
            var lastPosizione = item.Posizione;
            var lastCorrente = item.Corrente;
            var lastSoglia = item.Soglia;
            foreach (var valore in valori)
            {
                DisegnaPunto(lastPosizione, valore.Posizione, lastCorrente, valore.Corrente, Color.Red, canvas, deltax, deltaY, paint);
                DisegnaPunto(lastPosizione, valore.Posizione, lastSoglia, valore.Soglia, Color.DarkBlue, canvas, deltax, deltaY, paint);
                lastPosizione = valore.Posizione;
                lastCorrente = valore.Corrente;
                lastSoglia = valore.Soglia;
            }
        }

        private static void DisegnaPunto(int lastPosizione, int posizione, int lastValore, int valore, Color color, Canvas canvas, float deltaX, float deltaY, Paint p)
        {
            p.Color = Color.Gray;
            p.StrokeWidth = 5;
            // Y is flipped because the canvas origin is top-left, so larger values plot higher.
            var puntoCurrent = new PointF(posizione * deltaX, canvas.Height - valore * deltaY);
            var puntoLastCurrent = new PointF(lastPosizione * deltaX, canvas.Height - lastValore * deltaY);

            canvas.DrawPoint(puntoCurrent.X, puntoCurrent.Y, p);

            // When position jumps by more than 15 units (for example from 10 to 30), only the
            // point is drawn and no line connects it.
            if (posizione - lastPosizione > 15) return;

            p.StrokeWidth = 2;
            p.Color = color;

            canvas.DrawLine(puntoLastCurrent.X, puntoLastCurrent.Y, puntoCurrent.X, puntoCurrent.Y, p);
        }

        private static void GeneraAssi(int width, int height, Canvas canvas, float deltaX, float deltaY)
        {
            var paint = new Paint();
            paint.Color = Color.Gray;

            for (var i = 0; i <= 100; i += 25)
            {
                var x = deltaX * i;
                canvas.DrawLine(x, height, x, 0, paint);
                canvas.DrawText(i.ToString(), x, height, paint);

                var y = deltaY * i;
                canvas.DrawLine(0, y, width, y, paint);
                if (i != 0)
                    canvas.DrawText(i.ToString(), 0, height - y, paint);
            }
        }
    }
}
