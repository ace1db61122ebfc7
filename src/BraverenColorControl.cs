using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// A colour swatch: it shows CurrentColor, and a click opens the Windows Forms colour dialog to
    /// pick a new one. PropertyChanged reports only a picked colour, so a colour bound in from the
    /// model is not written back to it.
    /// </summary>
    public class BraverenColorControl : ButtonBase, INotifyPropertyChanged
    {
        static BraverenColorControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BraverenColorControl), new FrameworkPropertyMetadata(typeof(BraverenColorControl)));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public static readonly DependencyProperty CurrentColorProperty =
            DependencyProperty.Register("CurrentColor", typeof(Color), typeof(BraverenColorControl), new PropertyMetadata(Colors.Black));
        public Color CurrentColor
        {
            get { return (Color)GetValue(CurrentColorProperty); }
            set { SetValue(CurrentColorProperty, value); }
        }

        protected override void OnClick()
        {
            base.OnClick();

            using (System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog())
            {
                Color color = CurrentColor;
                dialog.Color = System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    CurrentColor = Color.FromArgb(dialog.Color.A, dialog.Color.R, dialog.Color.G, dialog.Color.B);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("CurrentColor"));
                    }
                }
            }
        }
    }
}
