/// <summary>
/// Something that can produce a hint string through MakeHint when asked.
/// </summary>
public interface HintProvider {
	string MakeHint();
}
