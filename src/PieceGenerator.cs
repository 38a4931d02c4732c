// Piece drops; the board that drops them is not in this build.
public static class PieceGenerator {
	public static int dropCount;

	public static void Reset() {
		dropCount = 0;
	}
}
