/*
 * Takes a BaconTouch and then a BaconPlain, and returns nothing.
 */
namespace CompilerGenerated {
	public delegate void ak(BaconTouch touch, BaconPlain plain);
}
