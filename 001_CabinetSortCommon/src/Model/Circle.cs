/// <summary>
/// Holds four settable doubles a, b, r and z; the three-argument constructor sets a, b and r, and z
/// stays zero.
/// </summary>
public class Circle
{
    public double a { get; set; }
    public double b { get; set; }
    public double r { get; set; }
    public double z { get; set; }

    public Circle()
    {

    }

    public Circle(double a, double b, double r)
    {
        this.r = r;
        this.b = b;
        this.a = a;
    }
}
