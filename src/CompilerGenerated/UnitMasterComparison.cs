/*
 * Orders two UnitMasters by returning a negative, zero or positive value.
 */
namespace CompilerGenerated {
	public delegate int UnitMasterComparison(UnitMaster l, UnitMaster r);
}
