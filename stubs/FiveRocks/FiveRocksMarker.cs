// Stand-in for the FiveRocks analytics SDK namespace (src only imports it).
namespace FiveRocks {
	internal static class FiveRocksMarker {}
}
