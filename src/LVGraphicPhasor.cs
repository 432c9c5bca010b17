using System;
using System.Drawing;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVPhasor
{
    /// <summary>
    /// Draws the phasors as arrows from the centre, over the axes and the division circles.
    /// </summary>
    public class LVGraphicPhasor : LVGraphicDrawable
    {
        // Number of division circles around the centre
        private const int nbDivisions = 5;
        // Length of each stroke of an arrow head, in pixels
        private const int headLength = 10;

        private double[] amplitudes;
        private double[] angles;
        private double[] divisions;
        private Color[] couleurs;
        private Color graph;

        /// <param name="amplitudes">in V or A</param>
        /// <param name="angles">in degrees, counter-clockwise from the positive x axis</param>
        /// <param name="divisions">in mV or mA per division</param>
        /// <param name="couleurs">the colour of each phasor</param>
        /// <param name="graph">the colour of the axes and circles</param>
        public LVGraphicPhasor(double[] amplitudes, double[] angles, double[] divisions, Color[] couleurs, Color graph)
        {
            // Copies: the drawable keeps what was current when it was built.
            this.amplitudes = (double[])amplitudes.Clone();
            this.angles = (double[])angles.Clone();
            this.divisions = (double[])divisions.Clone();
            this.couleurs = (Color[])couleurs.Clone();
            this.graph = graph;
        }

        public override void Draw(Graphics g, Rectangle area)
        {
            float cx = area.Left + area.Width / 2f;
            float cy = area.Top + area.Height / 2f;
            // pixels per division
            float step = (Math.Min(area.Width, area.Height) / 2f - headLength) / nbDivisions;
            if (step <= 0)
            {
                return;
            }

            using (Pen pen = new Pen(graph))
            {
                g.DrawLine(pen, area.Left, cy, area.Right, cy);
                g.DrawLine(pen, cx, area.Top, cx, area.Bottom);
                for (int i = 1; i <= nbDivisions; i++)
                {
                    g.DrawEllipse(pen, cx - i * step, cy - i * step, 2 * i * step, 2 * i * step);
                }
            }

            for (int index = 0; index < amplitudes.Length; index++)
            {
                if (amplitudes[index] == 0)
                {
                    continue;
                }
                // 120 V at 50000 mV per division is 2.4 divisions long
                double length = amplitudes[index] * 1000 / divisions[index] * step;
                double angle = angles[index] * Math.PI / 180;
                float x = (float)(cx + length * Math.Cos(angle));
                float y = (float)(cy - length * Math.Sin(angle));
                using (Pen pen = new Pen(couleurs[index], 2))
                {
                    g.DrawLine(pen, cx, cy, x, y);
                    // the head: one stroke on each side, 30 degrees off the way back
                    for (int side = -1; side <= 1; side += 2)
                    {
                        double back = angle + Math.PI + side * Math.PI / 6;
                        g.DrawLine(pen, x, y, (float)(x + headLength * Math.Cos(back)), (float)(y - headLength * Math.Sin(back)));
                    }
                }
            }
        }
    }
}
