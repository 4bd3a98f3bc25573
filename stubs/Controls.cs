// Заглушка модуля Controls (правая панель с картинками и полями WPF): без окна, только хранит заданные значения
using System;

namespace Controls;

public class ImageWPF
{
    public double Width;
    public System.Tuple<double, double, double, double> Margins;
    public bool Enabled;
}

public class TextBoxWPF
{
    public double Width;
    public double FontSize;
    public string Text;
    public System.Tuple<double, double, double, double> Margins;
}

public static class Controls
{
    // окна нет: панели негде появиться
    public static void RightPanel(double width, System.Windows.Media.Color color, double margin)
    {
    }

    public static ImageWPF Image(double x, double y, string fname, double width) => new ImageWPF { Width = width };

    public static ImageWPF Image(string fname) => new ImageWPF();

    public static TextBoxWPF TextBox(string text) => new TextBoxWPF { Text = text };
}
