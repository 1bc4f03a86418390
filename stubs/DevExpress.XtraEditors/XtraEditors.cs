// Stand-in for DevExpress XtraEditors (not served here): the three controls AutoUpdate's MainForm
// uses, built on plain WinForms controls, with only the members MainForm calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A plain WinForms form.
    /// </summary>
    public class XtraForm : Form
    {
    }

    /// <summary>
    /// A label that sizes itself to its text.
    /// </summary>
    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }
    }

    /// <summary>
    /// Range and look of a ProgressBarControl; a change repaints the bar.
    /// </summary>
    public class ProgressBarProperties : ISupportInitialize
    {
        private readonly Control _Owner;
        private int _Minimum;
        private int _Maximum = 100;
        private bool _ShowTitle;
        private Color _StartColor = SystemColors.Highlight;
        private Color _EndColor = SystemColors.Highlight;

        internal ProgressBarProperties(Control owner)
        {
            _Owner = owner;
        }

        public int Minimum { get { return _Minimum; } set { _Minimum = value; _Owner.Invalidate(); } }
        public int Maximum { get { return _Maximum; } set { _Maximum = value; _Owner.Invalidate(); } }
        public bool ShowTitle { get { return _ShowTitle; } set { _ShowTitle = value; _Owner.Invalidate(); } }
        public Color StartColor { get { return _StartColor; } set { _StartColor = value; _Owner.Invalidate(); } }
        public Color EndColor { get { return _EndColor; } set { _EndColor = value; _Owner.Invalidate(); } }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            _Owner.Invalidate();
        }
    }

    /// <summary>
    /// A progress bar painted from StartColor to EndColor, with the percentage as its title.
    /// EditValue is the position, kept within Properties.Minimum and Properties.Maximum.
    /// </summary>
    public class ProgressBarControl : Control
    {
        private object _EditValue = 0;

        public ProgressBarControl()
        {
            Properties = new ProgressBarProperties(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public ProgressBarProperties Properties { get; private set; }

        public object EditValue
        {
            get { return _EditValue; }
            set { _EditValue = value; Invalidate(); }
        }

        /// <summary>
        /// The part of the range that EditValue has reached, from 0 to 1.
        /// </summary>
        private double Percent
        {
            get
            {
                var range = Properties.Maximum - Properties.Minimum;
                if (range <= 0) { return 0; }
                var position = Convert.ToDouble(EditValue) - Properties.Minimum;
                return Math.Max(0, Math.Min(1, position / range));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var bounds = ClientRectangle;
            e.Graphics.Clear(BackColor);
            var filled = new Rectangle(bounds.X, bounds.Y, (int)(bounds.Width * Percent), bounds.Height);
            if (filled.Width > 0)
            {
                using (var brush = new LinearGradientBrush(bounds, Properties.StartColor, Properties.EndColor, LinearGradientMode.Horizontal))
                {
                    e.Graphics.FillRectangle(brush, filled);
                }
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            if (Properties.ShowTitle)
            {
                TextRenderer.DrawText(e.Graphics, string.Format("{0:0}%", Percent * 100), Font, bounds, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
