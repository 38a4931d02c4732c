/// <summary>
/// An empty class; ak and __n2d3788c475b3cb32c5bb14ad take one first.
/// </summary>
public class BaconTouch {
}
