/// <summary>
/// Holds four settable doubles a, b, c and z, each zero by default.
/// </summary>
public class Line
{


    public double a { get; set; }
    public double b { get; set; }
    public double c { get; set; }
    public double z { get; set; }

}
