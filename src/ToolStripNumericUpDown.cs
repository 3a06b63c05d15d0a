/*
 * Wraps a NumericUpDown in a tool strip item and forwards its range, step, value and change event
 * to the hosted control.
 */
using System;
using System.Windows.Forms;


namespace XO
{

    /// <summary>
    /// A NumericUpDown on a tool strip.
    /// </summary>
    public class ToolStripNumericUpDown : ToolStripControlHost
    {
        public ToolStripNumericUpDown() : base(new NumericUpDown())
        {
        }

        private NumericUpDown NumericUpDown { get { return (NumericUpDown)Control; } }

        public decimal Increment { get { return NumericUpDown.Increment; } set { NumericUpDown.Increment = value; } }
        public decimal Maximum { get { return NumericUpDown.Maximum; } set { NumericUpDown.Maximum = value; } }
        public decimal Minimum { get { return NumericUpDown.Minimum; } set { NumericUpDown.Minimum = value; } }
        /// <summary>
        /// The inner control throws ArgumentOutOfRangeException for a value outside
        /// Minimum..Maximum, so set the limits before the value.
        /// </summary>
        public decimal Value { get { return NumericUpDown.Value; } set { NumericUpDown.Value = value; } }

        public event EventHandler ValueChanged
        {
            // Handlers receive the NumericUpDown as sender, not this item.
            add { NumericUpDown.ValueChanged += value; }
            remove { NumericUpDown.ValueChanged -= value; }
        }
    }
}
