// Заглушка модуля Graph3D (3D-сцена WPF): без окна и отрисовки, объекты только хранят положение, цвет и видимость
using System;

namespace Graph3D;

public class View3DT
{
    public string Title;
    public string SubTitle;
    public bool ShowGridLines;
    public bool ShowCoordinateSystem;
    public bool ShowViewCube;
}

public class WindowT
{
    public string Title;

    // окна нет: размер задавать некому
    public void SetSize(double w, double h)
    {
    }

    public void Maximize()
    {
    }
}

public class CameraT
{
    public System.Windows.Media.Media3D.Point3D Position;
    public System.Windows.Media.Media3D.Vector3D LookDirection;
    public System.Windows.Media.Media3D.Vector3D UpDirection;
}

public class GridLinesT
{
    public double Width;
    public double Length;
}

public class LightsT
{
    // нет сцены, которую надо освещать
    public void AddDirectionalLight(System.Windows.Media.Color color, System.Windows.Media.Media3D.Vector3D direction)
    {
    }
}

// анимация: без экрана Begin() сразу приводит объект к концу анимации
public class AnimationT
{
    private System.Action apply;

    public AnimationT(System.Action apply)
    {
        this.apply = apply;
    }

    // бесконечная анимация: вращение не меняет ничего из того, что читает программа
    public AnimationT Forever() => this;

    public void Begin() => apply?.Invoke();
}

public class Object3D
{
    public System.Windows.Media.Media3D.Point3D Position;
    public System.Windows.Media.Color Color;
    public bool Visible = true;

    public double X
    {
        get => Position.X;
        set => Position.X = value;
    }

    public double Y
    {
        get => Position.Y;
        set => Position.Y = value;
    }

    /// <summary>
    /// In this stub Destroy only clears Visible and the object keeps its place; in Graph3D it
    /// removes the object from the scene.
    /// </summary>
    public void Destroy() => Visible = false;

    // без отрисовки поворот и масштаб ничего не меняют
    public void Rotate(System.Windows.Media.Media3D.Vector3D axis, double angle)
    {
    }

    public void Scale(double f)
    {
    }

    /// <summary>
    /// This stub returns an animation with no action, so Begin does nothing; in Graph3D it turns
    /// the object around the given point.
    /// </summary>
    public AnimationT AnimRotateAt(System.Windows.Media.Media3D.Vector3D axis, double angle, System.Windows.Media.Media3D.Point3D center, double seconds) => new AnimationT(null);

    public AnimationT AnimMoveByX(double d, double seconds) => new AnimationT(() => X += d);

    public AnimationT AnimMoveByY(double d, double seconds) => new AnimationT(() => Y += d);
}

// объект, копия которого имеет тот же тип
public class Object3DT<T> : Object3D where T : Object3DT<T>
{
    public T Clone()
    {
        var o = (T)MemberwiseClone();
        o.Visible = true;
        return o;
    }
}

public class RectangleT : Object3DT<RectangleT>
{
}

public class CubeT : Object3DT<CubeT>
{
}

public class CylinderT : Object3DT<CylinderT>
{
}

public class BoxT : Object3DT<BoxT>
{
}

public class FileModelT : Object3DT<FileModelT>
{
}

public static class Graph3D
{
    public static View3DT View3D = new View3DT();
    public static WindowT Window = new WindowT();
    public static CameraT Camera = new CameraT();
    public static GridLinesT GridLines = new GridLinesT();
    public static LightsT Lights = new LightsT();
    public static System.Action<System.Windows.Input.Key> OnKeyDown;
    public static System.Action<double, double, int> OnMouseDown;

    public static System.Windows.Media.Media3D.Point3D P3D(double x, double y, double z) => new System.Windows.Media.Media3D.Point3D(x, y, z);

    public static System.Windows.Media.Media3D.Vector3D V3D(double x, double y, double z) => new System.Windows.Media.Media3D.Vector3D(x, y, z);

    // материал с картинкой из файла рядом с программой
    public static System.Windows.Media.Media3D.Material ImageMaterial(string fname) =>
        new System.Windows.Media.Media3D.DiffuseMaterial(new System.Windows.Media.ImageBrush(
            new System.Windows.Media.Imaging.BitmapImage(new System.Uri(System.IO.Path.GetFullPath(fname)))));

    /// <summary>
    /// Here size and material are ignored and only the position is stored, for this and the next
    /// two factories; in Graph3D they set the object's shape and look.
    /// </summary>
    public static RectangleT Rectangle3D(double x, double y, double z, double length, double width, System.Windows.Media.Media3D.Material material) => new RectangleT { Position = P3D(x, y, z) };

    public static CubeT Cube(double x, double y, double z, double size, System.Windows.Media.Media3D.Material material) => new CubeT { Position = P3D(x, y, z) };

    public static BoxT Box(double x, double y, double z, double length, double width, double height, System.Windows.Media.Media3D.Material material) => new BoxT { Position = P3D(x, y, z) };

    public static CylinderT Cylinder(double x, double y, double z, double radius, double height, System.Windows.Media.Color color) => new CylinderT { Position = P3D(x, y, z), Color = color };

    // модель из файла: без отрисовки файл не читается
    public static FileModelT FileModel3D(double x, double y, double z, string fname) => new FileModelT { Position = P3D(x, y, z) };

    // нет области просмотра — под указателем никогда нет объекта
    public static Object3D FindNearestObject(double x, double y) => null;
}
