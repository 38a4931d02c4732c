/*
 * Takes a BaconTouch and a BaconPlain, the same signature as ak.
 */
namespace CompilerGenerated {
	public delegate void __n2d3788c475b3cb32c5bb14ad(BaconTouch touch, BaconPlain plain);
}
