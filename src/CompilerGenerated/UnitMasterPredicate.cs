/*
 * Returns true or false for the one UnitMaster it is given.
 */
namespace CompilerGenerated {
	public delegate bool UnitMasterPredicate(UnitMaster master);
}
