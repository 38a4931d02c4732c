/// <summary>
/// Holds the API version number in a writable static field that starts at 1.
/// </summary>
public static class ApiVersion {
	public static int version = 1;
}
