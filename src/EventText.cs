/// <summary>
/// Builds the text lookup for one event from a numeric day code: a run of consecutive monologue ids
/// and, unless the event is monologue-only, a four-row jagged grid of Dialogue objects. The
/// constructor counts the monologue ids up from the code, sizes each grid row from the caller's
/// index_c counts, then calls GetConversation, which fills the grid from a hard-coded switch on the
/// code. Each Dialogue is handed its own row and slot indices, a flag, four counts and the code, so
/// grid position and the object's indices agree. The caller's row lengths must cover every slot the
/// matching case writes, and slots a case leaves out stay null. Because the struct holds array
/// references, copies of an EventText share the same monologue and conversation arrays.
/// </summary>
public struct EventText
{
	/// <summary>
	/// Holds the code exactly as passed to the constructor; the +10 adjustment for 19800000 changes
	/// only the local parameter, so this field keeps 19800000 and GetConversation switches on that
	/// unadjusted value.
	/// </summary>
	public int dayCode;
	/// <summary>
	/// One int per monologue line, counted up from the day code; its length is the constructor's
	/// index_m, so zero gives an empty array, and a default(EventText) leaves it null.
	/// </summary>
	public int[] monologue;
	/// <summary>
	/// Chooses the shape of conversation: true gives an empty grid with no rows, false gives four
	/// rows filled by GetConversation.
	/// </summary>
	public bool mono;
	/// <summary>
	/// Jagged grid indexed as conversation[row][slot]; for a non-monologue event it has exactly
	/// four rows whose lengths come from the caller, and any slot the matching switch case does not
	/// assign remains null.
	/// </summary>
	public Dialogue[][] conversation;

	/// <summary>
	/// index_c is read only when mono is false, so a monologue-only event may pass null or a short
	/// array; otherwise it needs at least four entries, one length per row, or the allocation loop
	/// throws. The order matters: conversation must be allocated before GetConversation writes into
	/// it.
	/// </summary>
	public EventText(int dayCode, int index_m, bool mono, int[] index_c)
	{

		// Stored before the adjustment below, so for 19800000 the field and the monologue ids
		// start from different values.
		this.dayCode = dayCode;
		// A negative index_m makes this allocation throw OverflowException; zero leaves monologue
		// empty and the fill loop below does nothing.
		monologue = new int[index_m];
		// Only the parameter changes here, so the offset affects the monologue ids alone: with
		// index_m = 2, code 19800000 yields ids 19800010 and 19800011 while this.dayCode stays
		// 19800000.
		if (dayCode == 19800000) dayCode += 10;
		// Consecutive ids starting at the possibly adjusted code: for 10000000 with index_m = 3
		// this gives 10000000, 10000001 and 10000002.
		for (int i = 0; i < monologue.Length; i++) monologue[i] = dayCode + i;
		this.mono = mono;
		// mono decides only between the four-row grid and an empty grid; the monologue array above
		// is built either way.
		if (!mono)
		{
			// The row count is fixed at four regardless of how long index_c is, matching the rows
			// 0 to 3 that the switch cases address.
			conversation = new Dialogue[4][];
			// Each row gets exactly index_c[i] slots, all null until GetConversation assigns them.
			// Each length must reach past the highest slot the matching case writes in that row:
			// for 10000000 that means at least 4, 2, 2 and 1. Larger lengths leave the extra slots
			// null; smaller ones make GetConversation throw IndexOutOfRangeException.
			for (int i = 0; i < conversation.Length; i++) conversation[i] = new Dialogue[index_c[i]];
			// Must follow the row allocation above, since GetConversation only writes into
			// existing rows and never resizes them.
			GetConversation();
		}
		else conversation = new Dialogue[0][];

	}

	/// <summary>
	/// Looks up this.dayCode in a fixed table and writes one Dialogue per listed slot; it allocates
	/// no rows itself and returns nothing, relying on the constructor to have sized each row. Each
	/// new Dialogue receives a bool flag, the row and slot index it is stored at, a four-int array
	/// and the day code.
	/// </summary>
	void GetConversation()
	{
		// A code with no case, such as 10900000, leaves the switch without error and every slot
		// null. The same holds for rows a case skips entirely, as in 11400000, 12400000, 13400000
		// and 19900000.
		switch (dayCode)
		{
			// Needs row lengths of at least 4, 2, 2 and 1. Every call in this table passes the
			// same row and slot numbers it is stored under, so a Dialogue's own indices match its
			// grid position.
			case 10000000:
				// In this table, calls made with false carry four nonzero counts, while calls made
				// with true, first seen in 10400000, carry a count only in the first position and
				// zeros in the other three.
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[0][3] = new Dialogue(false, 0, 3, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[1][1] = new Dialogue(false, 1, 1, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[2][1] = new Dialogue(false, 2, 1, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 1, 2, 2, 2 }, dayCode);

				break;
			// Rows 1 to 3 each get one slot here, so index_c must be at least 4, 1, 1, 1.
			case 10100000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 1, 3, 2, 2 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 3, 2, 2, 2 }, dayCode);
				conversation[0][3] = new Dialogue(false, 0, 3, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 3, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				break;
			// Row 1 has two slots in this case, so the minimum lengths are 4, 2, 1, 1.
			case 10200000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 3, 2, 2 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 2, 3, 3, 3 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 1, 2, 3, 3 }, dayCode);
				conversation[0][3] = new Dialogue(false, 0, 3, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[1][1] = new Dialogue(false, 1, 1, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 3, 3 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				break;
			// Row 0 stops at slot 2, so three slots suffice for it: minimum lengths 3, 1, 1, 1.
			case 10300000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 2, 2, 3 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 3, 2, 3, 3 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				break;
			// Each row holds a single Dialogue created with true and counts {1, 0, 0, 0}; minimum
			// lengths 1, 1, 1, 1.
			case 10400000:
				conversation[0][0] = new Dialogue(true, 0, 0, new int[4] { 1, 0, 0, 0 }, dayCode);
				conversation[1][0] = new Dialogue(true, 1, 0, new int[4] { 1, 0, 0, 0 }, dayCode);
				conversation[2][0] = new Dialogue(true, 2, 0, new int[4] { 1, 0, 0, 0 }, dayCode);
				conversation[3][0] = new Dialogue(true, 3, 0, new int[4] { 1, 0, 0, 0 }, dayCode);
				break;
			// Same 4, 1, 1, 1 shape as 10100000, with every entry created with false.
			case 10500000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 1, 2, 2, 3 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 1, 3, 2, 3 }, dayCode);
				conversation[0][3] = new Dialogue(false, 0, 3, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 3, 2 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 1, 3, 2, 2 }, dayCode);
				break;
			// Rows 0 to 2 use false while row 3 alone uses true with a leading count of 1; this
			// false rows then true row 3 pattern recurs in 10700000, 10800000 and several later
			// cases. Minimum lengths 4, 1, 1, 1.
			case 10600000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 2, 3, 2 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 1, 3, 2, 2 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 3, 2, 2, 3 }, dayCode);
				conversation[0][3] = new Dialogue(false, 0, 3, new int[4] { 1, 3, 2, 3 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 3, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 3, 3, 3 }, dayCode);
				conversation[3][0] = new Dialogue(true, 3, 0, new int[4] { 1, 0, 0, 0 }, dayCode);
				break;
			// Shape 4, 1, 1, 1; row 3 is a true entry whose leading count is 2.
			case 10700000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 1, 3, 3, 2 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 1, 3, 3, 3 }, dayCode);
				conversation[0][3] = new Dialogue(false, 0, 3, new int[4] { 1, 3, 2, 3 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[3][0] = new Dialogue(true, 3, 0, new int[4] { 2, 0, 0, 0 }, dayCode);
				break;
			// Same 4, 1, 1, 1 shape as 10700000, with counts in the false entries reaching 4.
			case 10800000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 3, 2, 3 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 2, 4, 3, 4 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 1, 3, 3, 4 }, dayCode);
				conversation[0][3] = new Dialogue(false, 0, 3, new int[4] { 1, 3, 3, 3 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 4 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 4, 3 }, dayCode);
				conversation[3][0] = new Dialogue(true, 3, 0, new int[4] { 2, 0, 0, 0 }, dayCode);
				break;
			// Row 1 now holds five slots: this case needs lengths of at least 3, 5, 2, 1, and its
			// row 3 entry is true with a leading count of 3.
			case 11000000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 2, 2, 3 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 2, 2, 2, 2 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[1][1] = new Dialogue(false, 1, 1, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[1][2] = new Dialogue(false, 1, 2, new int[4] { 1, 4, 3, 2 }, dayCode);
				conversation[1][3] = new Dialogue(false, 1, 3, new int[4] { 2, 3, 2, 3 }, dayCode);
				conversation[1][4] = new Dialogue(false, 1, 4, new int[4] { 1, 4, 4, 4 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 3, 2, 2 }, dayCode);
				conversation[2][1] = new Dialogue(false, 2, 1, new int[4] { 1, 3, 2, 2 }, dayCode);
				conversation[3][0] = new Dialogue(true, 3, 0, new int[4] { 3, 0, 0, 0 }, dayCode);
				break;
			// Minimum lengths 3, 5, 1, 1, with every entry created with false.
			case 11100000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 2, 2, 2, 2 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 2, 3, 2, 3 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 2, 2, 4, 2 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[1][1] = new Dialogue(false, 1, 1, new int[4] { 1, 3, 3, 2 }, dayCode);
				conversation[1][2] = new Dialogue(false, 1, 2, new int[4] { 1, 2, 3, 3 }, dayCode);
				conversation[1][3] = new Dialogue(false, 1, 3, new int[4] { 3, 3, 2, 2 }, dayCode);
				conversation[1][4] = new Dialogue(false, 1, 4, new int[4] { 1, 3, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				break;
			// Same 3, 5, 1, 1 shape as 11100000, all entries false.
			case 11200000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 3, 3, 3, 3 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 2, 3, 4, 2 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 2, 3, 4, 2 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 2, 2, 2, 2 }, dayCode);
				conversation[1][1] = new Dialogue(false, 1, 1, new int[4] { 2, 3, 2, 2 }, dayCode);
				conversation[1][2] = new Dialogue(false, 1, 2, new int[4] { 2, 2, 3, 2 }, dayCode);
				conversation[1][3] = new Dialogue(false, 1, 3, new int[4] { 2, 3, 3, 3 }, dayCode);
				conversation[1][4] = new Dialogue(false, 1, 4, new int[4] { 3, 3, 3, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 2, 3, 2, 3 }, dayCode);
				break;
			// Shape 3, 5, 1, 1, but here the true entry sits in row 2 while row 3 uses false.
			case 11300000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 3, 2, 2 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 1, 3, 3, 2 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 4, 2, 3, 3 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[1][1] = new Dialogue(false, 1, 1, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[1][2] = new Dialogue(false, 1, 2, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[1][3] = new Dialogue(false, 1, 3, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[1][4] = new Dialogue(false, 1, 4, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(true, 2, 0, new int[4] { 2, 0, 0, 0 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				break;
			// Row 1 is never written in this case, so any slots index_c[1] gives it stay null and
			// a caller can pass 0 there. Minimum lengths are 1, 0, 1, 1, and all three entries use
			// true.
			case 11400000:
				conversation[0][0] = new Dialogue(true, 0, 0, new int[4] { 2, 0, 0, 0 }, dayCode);
				conversation[2][0] = new Dialogue(true, 2, 0, new int[4] { 1, 0, 0, 0 }, dayCode);
				conversation[3][0] = new Dialogue(true, 3, 0, new int[4] { 1, 0, 0, 0 }, dayCode);
				break;
			// Row 1 has four slots here: minimum lengths 3, 4, 1, 1, all entries false.
			case 11500000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 3, 2, 3, 3 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 1, 3, 3, 2 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 2, 2, 3, 4 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 4, 4 }, dayCode);
				conversation[1][1] = new Dialogue(false, 1, 1, new int[4] { 1, 2, 2, 3 }, dayCode);
				conversation[1][2] = new Dialogue(false, 1, 2, new int[4] { 1, 2, 2, 4 }, dayCode);
				conversation[1][3] = new Dialogue(false, 1, 3, new int[4] { 1, 3, 3, 3 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 2, 4 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				break;
			// Shape 3, 4, 1, 1 with a true entry in row 3 whose leading count is 3.
			case 11600000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 2, 3, 2 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 1, 2, 3, 3 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 1, 2, 4, 4 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[1][1] = new Dialogue(false, 1, 1, new int[4] { 1, 3, 2, 2 }, dayCode);
				conversation[1][2] = new Dialogue(false, 1, 2, new int[4] { 2, 3, 4, 2 }, dayCode);
				conversation[1][3] = new Dialogue(false, 1, 3, new int[4] { 1, 2, 2, 3 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 2, 3 }, dayCode);
				conversation[3][0] = new Dialogue(true, 3, 0, new int[4] { 3, 0, 0, 0 }, dayCode);
				break;
			// Row 2 holds two slots, giving minimum lengths 3, 4, 2, 1; the true entry in row 3
			// has a leading count of 4.
			case 11700000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 3, 2, 3, 4 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 2, 4, 3, 4 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 2, 3, 3, 4 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 3, 2 }, dayCode);
				conversation[1][1] = new Dialogue(false, 1, 1, new int[4] { 1, 2, 4, 4 }, dayCode);
				conversation[1][2] = new Dialogue(false, 1, 2, new int[4] { 1, 3, 3, 3 }, dayCode);
				conversation[1][3] = new Dialogue(false, 1, 3, new int[4] { 1, 3, 6, 3 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 5, 2 }, dayCode);
				conversation[2][1] = new Dialogue(false, 2, 1, new int[4] { 1, 4, 4, 2 }, dayCode);
				conversation[3][0] = new Dialogue(true, 3, 0, new int[4] { 4, 0, 0, 0 }, dayCode);
				break;
			// Shape 3, 4, 1, 1, ending in a true entry in row 3.
			case 11800000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 3, 2, 5 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 3, 3, 2, 6 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 3, 3, 3, 2 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 3, 2 }, dayCode);
				conversation[1][1] = new Dialogue(false, 1, 1, new int[4] { 1, 2, 4, 5 }, dayCode);
				conversation[1][2] = new Dialogue(false, 1, 2, new int[4] { 3, 2, 2, 2 }, dayCode);
				conversation[1][3] = new Dialogue(false, 1, 3, new int[4] { 1, 2, 4, 4 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 3, 3, 2 }, dayCode);
				conversation[3][0] = new Dialogue(true, 3, 0, new int[4] { 3, 0, 0, 0 }, dayCode);
				break;
			// The long row moves to row 2 here: minimum lengths 3, 1, 4, 1, with a true entry in
			// row 3.
			case 12000000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 2, 3, 5 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 3, 4, 2, 3 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 2, 4, 4, 4 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 3, 3 }, dayCode);
				conversation[2][1] = new Dialogue(false, 2, 1, new int[4] { 3, 3, 2, 3 }, dayCode);
				conversation[2][2] = new Dialogue(false, 2, 2, new int[4] { 5, 2, 2, 2 }, dayCode);
				conversation[2][3] = new Dialogue(false, 2, 3, new int[4] { 2, 4, 5, 5 }, dayCode);
				conversation[3][0] = new Dialogue(true, 3, 0, new int[4] { 3, 0, 0, 0 }, dayCode);
				break;
			// Row 2 grows to five slots: minimum lengths 3, 1, 5, 1.
			case 12100000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 3, 3, 2 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 3, 4, 8, 3 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 1, 4, 3, 3 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 3, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 2, 4 }, dayCode);
				conversation[2][1] = new Dialogue(false, 2, 1, new int[4] { 3, 3, 7, 6 }, dayCode);
				conversation[2][2] = new Dialogue(false, 2, 2, new int[4] { 4, 3, 3, 3 }, dayCode);
				conversation[2][3] = new Dialogue(false, 2, 3, new int[4] { 2, 3, 2, 3 }, dayCode);
				conversation[2][4] = new Dialogue(false, 2, 4, new int[4] { 2, 4, 4, 4 }, dayCode);
				conversation[3][0] = new Dialogue(true, 3, 0, new int[4] { 3, 0, 0, 0 }, dayCode);
				break;
			// Both row 0 and row 2 have five slots: minimum lengths 5, 1, 5, 1, and every entry
			// uses false.
			case 12200000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 2, 3, 3 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 3, 2, 3, 2 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 3, 2, 2, 2 }, dayCode);
				conversation[0][3] = new Dialogue(false, 0, 3, new int[4] { 6, 4, 2, 2 }, dayCode);
				conversation[0][4] = new Dialogue(false, 0, 4, new int[4] { 3, 4, 3, 3 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 4, 2, 3 }, dayCode);
				conversation[2][1] = new Dialogue(false, 2, 1, new int[4] { 2, 4, 3, 4 }, dayCode);
				conversation[2][2] = new Dialogue(false, 2, 2, new int[4] { 3, 2, 3, 4 }, dayCode);
				conversation[2][3] = new Dialogue(false, 2, 3, new int[4] { 2, 2, 4, 3 }, dayCode);
				conversation[2][4] = new Dialogue(false, 2, 4, new int[4] { 4, 3, 2, 2 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 1, 2, 2, 3 }, dayCode);
				break;
			// Shape 3, 1, 5, 1, ending with a true entry whose leading count is 1.
			case 12300000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 3, 2, 2, 3 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 2, 4, 4, 4 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 2, 2, 4, 5 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 3, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 3, 2, 2, 4 }, dayCode);
				conversation[2][1] = new Dialogue(false, 2, 1, new int[4] { 2, 2, 2, 2 }, dayCode);
				conversation[2][2] = new Dialogue(false, 2, 2, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[2][3] = new Dialogue(false, 2, 3, new int[4] { 1, 3, 3, 2 }, dayCode);
				conversation[2][4] = new Dialogue(false, 2, 4, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[3][0] = new Dialogue(true, 3, 0, new int[4] { 1, 0, 0, 0 }, dayCode);
				break;
			// Row 2 is skipped, so its slots stay null; minimum lengths are 1, 1, 0, 1, all
			// entries true.
			case 12400000:
				conversation[0][0] = new Dialogue(true, 0, 0, new int[4] { 2, 0, 0, 0 }, dayCode);
				conversation[1][0] = new Dialogue(true, 1, 0, new int[4] { 1, 0, 0, 0 }, dayCode);
				conversation[3][0] = new Dialogue(true, 3, 0, new int[4] { 2, 0, 0, 0 }, dayCode);
				break;
			// Shape 3, 1, 5, 1 with every entry false.
			case 12500000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 2, 2, 2, 3 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 2, 2, 4, 3 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 3, 3, 2, 4 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 3, 5 }, dayCode);
				conversation[2][1] = new Dialogue(false, 2, 1, new int[4] { 1, 2, 2, 3 }, dayCode);
				conversation[2][2] = new Dialogue(false, 2, 2, new int[4] { 3, 4, 4, 4 }, dayCode);
				conversation[2][3] = new Dialogue(false, 2, 3, new int[4] { 1, 4, 2, 4 }, dayCode);
				conversation[2][4] = new Dialogue(false, 2, 4, new int[4] { 2, 4, 4, 2 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 2, 4, 2, 4 }, dayCode);
				break;
			// Shape 3, 1, 4, 1, every entry false.
			case 12600000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 2, 3, 3 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 2, 2, 3, 3 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 3, 3, 3, 2 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 3 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 3, 2 }, dayCode);
				conversation[2][1] = new Dialogue(false, 2, 1, new int[4] { 2, 4, 3, 3 }, dayCode);
				conversation[2][2] = new Dialogue(false, 2, 2, new int[4] { 2, 3, 3, 4 }, dayCode);
				conversation[2][3] = new Dialogue(false, 2, 3, new int[4] { 3, 2, 5, 3 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 2, 4, 3, 2 }, dayCode);
				break;
			// Same 3, 1, 4, 1 shape as 12600000.
			case 12700000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 2, 2, 3, 3 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 2, 2, 2, 3 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 2, 3, 3, 3 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 2, 3, 3, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 5, 2, 4 }, dayCode);
				conversation[2][1] = new Dialogue(false, 2, 1, new int[4] { 3, 3, 5, 3 }, dayCode);
				conversation[2][2] = new Dialogue(false, 2, 2, new int[4] { 2, 3, 3, 4 }, dayCode);
				conversation[2][3] = new Dialogue(false, 2, 3, new int[4] { 2, 3, 2, 2 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				break;
			// Shape 3, 1, 4, 1 with a true entry closing row 3.
			case 12800000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 2, 2, 6 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 2, 3, 2, 4 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 3, 3, 3, 3 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 3, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 4, 2 }, dayCode);
				conversation[2][1] = new Dialogue(false, 2, 1, new int[4] { 1, 3, 3, 5 }, dayCode);
				conversation[2][2] = new Dialogue(false, 2, 2, new int[4] { 4, 2, 3, 2 }, dayCode);
				conversation[2][3] = new Dialogue(false, 2, 3, new int[4] { 2, 5, 2, 3 }, dayCode);
				conversation[3][0] = new Dialogue(true, 3, 0, new int[4] { 2, 0, 0, 0 }, dayCode);
				break;
			// Row 3 becomes the long row here: minimum lengths 3, 1, 1, 5, every entry false.
			case 13000000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 2, 2, 2, 3 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 2, 4, 3, 4 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 2, 2, 4, 3 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 1, 3, 2, 2 }, dayCode);
				conversation[3][1] = new Dialogue(false, 3, 1, new int[4] { 2, 2, 3, 3 }, dayCode);
				conversation[3][2] = new Dialogue(false, 3, 2, new int[4] { 1, 3, 2, 2 }, dayCode);
				conversation[3][3] = new Dialogue(false, 3, 3, new int[4] { 1, 3, 2, 3 }, dayCode);
				conversation[3][4] = new Dialogue(false, 3, 4, new int[4] { 3, 3, 2, 3 }, dayCode);
				break;
			// Row 3 stops at slot 3: minimum lengths 3, 1, 1, 4.
			case 13100000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 2, 2, 3, 3 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 2, 2, 2, 3 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 2, 2, 3, 4 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 3, 2, 4 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 1, 3, 4, 2 }, dayCode);
				conversation[3][1] = new Dialogue(false, 3, 1, new int[4] { 1, 3, 2, 3 }, dayCode);
				conversation[3][2] = new Dialogue(false, 3, 2, new int[4] { 1, 2, 3, 2 }, dayCode);
				conversation[3][3] = new Dialogue(false, 3, 3, new int[4] { 1, 3, 3, 3 }, dayCode);
				break;
			// Shape 3, 1, 1, 5.
			case 13200000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 2, 3, 3 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 1, 2, 3, 3 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 2, 2, 5, 3 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 3, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 2, 3 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 1, 2, 2, 3 }, dayCode);
				conversation[3][1] = new Dialogue(false, 3, 1, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[3][2] = new Dialogue(false, 3, 2, new int[4] { 1, 2, 2, 3 }, dayCode);
				conversation[3][3] = new Dialogue(false, 3, 3, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[3][4] = new Dialogue(false, 3, 4, new int[4] { 3, 3, 2, 2 }, dayCode);
				break;
			// Same 3, 1, 1, 5 shape as 13200000.
			case 13300000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 2, 2, 2, 2 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 3, 2, 3, 4 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 6, 2, 2, 5 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 3, 2 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 1, 4, 2, 2 }, dayCode);
				conversation[3][1] = new Dialogue(false, 3, 1, new int[4] { 1, 2, 3, 3 }, dayCode);
				conversation[3][2] = new Dialogue(false, 3, 2, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[3][3] = new Dialogue(false, 3, 3, new int[4] { 1, 2, 2, 5 }, dayCode);
				conversation[3][4] = new Dialogue(false, 3, 4, new int[4] { 2, 2, 2, 5 }, dayCode);
				break;
			// Row 3 is skipped and keeps null slots; minimum lengths 1, 1, 1, 0, all entries true.
			case 13400000:
				conversation[0][0] = new Dialogue(true, 0, 0, new int[4] { 3, 0, 0, 0 }, dayCode);
				conversation[1][0] = new Dialogue(true, 1, 0, new int[4] { 2, 0, 0, 0 }, dayCode);
				conversation[2][0] = new Dialogue(true, 2, 0, new int[4] { 3, 0, 0, 0 }, dayCode);
				break;
			// Shape 3, 1, 1, 4.
			case 13500000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 2, 2, 4, 4 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 1, 3, 3, 3 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 3, 2, 3, 3 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 2, 4 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[3][1] = new Dialogue(false, 3, 1, new int[4] { 1, 3, 3, 3 }, dayCode);
				conversation[3][2] = new Dialogue(false, 3, 2, new int[4] { 2, 3, 3, 2 }, dayCode);
				conversation[3][3] = new Dialogue(false, 3, 3, new int[4] { 1, 3, 2, 3 }, dayCode);
				break;
			// Shape 3, 1, 1, 5.
			case 13600000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 2, 3, 2 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 1, 3, 2, 2 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 3, 2, 2, 3 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 2, 3, 2, 3 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 3, 2 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 1, 2, 3, 2 }, dayCode);
				conversation[3][1] = new Dialogue(false, 3, 1, new int[4] { 1, 2, 3, 3 }, dayCode);
				conversation[3][2] = new Dialogue(false, 3, 2, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[3][3] = new Dialogue(false, 3, 3, new int[4] { 1, 2, 3, 2 }, dayCode);
				conversation[3][4] = new Dialogue(false, 3, 4, new int[4] { 1, 2, 2, 2 }, dayCode);
				break;
			// Shape 3, 1, 1, 5.
			case 13700000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 2, 3, 2, 2 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 2, 3, 3, 3 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 2, 3, 3, 3 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 3, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 3, 2, 4 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 1, 2, 2, 3 }, dayCode);
				conversation[3][1] = new Dialogue(false, 3, 1, new int[4] { 1, 3, 3, 2 }, dayCode);
				conversation[3][2] = new Dialogue(false, 3, 2, new int[4] { 3, 2, 4, 3 }, dayCode);
				conversation[3][3] = new Dialogue(false, 3, 3, new int[4] { 2, 3, 4, 2 }, dayCode);
				conversation[3][4] = new Dialogue(false, 3, 4, new int[4] { 2, 2, 2, 3 }, dayCode);
				break;
			// Shape 3, 1, 1, 4.
			case 13800000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 2, 2, 3, 2 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 4, 2, 2, 2 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 4, 3, 3, 5 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 2, 2, 2, 2 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 2, 2, 2, 3 }, dayCode);
				conversation[3][1] = new Dialogue(false, 3, 1, new int[4] { 1, 2, 3, 5 }, dayCode);
				conversation[3][2] = new Dialogue(false, 3, 2, new int[4] { 1, 3, 3, 3 }, dayCode);
				conversation[3][3] = new Dialogue(false, 3, 3, new int[4] { 1, 2, 4, 3 }, dayCode);
				break;
			// Matched through the unadjusted field, so this case runs even though the monologue
			// ids for the same event start at 19800010; each Dialogue here is given 19800000. One
			// slot per row: minimum lengths 1, 1, 1, 1.
			case 19800000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 5, 5, 2 }, dayCode);
				conversation[1][0] = new Dialogue(false, 1, 0, new int[4] { 1, 3, 2, 3 }, dayCode);
				conversation[2][0] = new Dialogue(false, 2, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[3][0] = new Dialogue(false, 3, 0, new int[4] { 2, 2, 3, 6 }, dayCode);
				break;
			// Only row 0 is written, needing at least three slots; rows 1 to 3 can be zero-length,
			// and any slots given to them stay null. No default case follows, so unlisted codes
			// fall through silently.
			case 19900000:
				conversation[0][0] = new Dialogue(false, 0, 0, new int[4] { 1, 2, 2, 2 }, dayCode);
				conversation[0][1] = new Dialogue(false, 0, 1, new int[4] { 2, 3, 3, 4 }, dayCode);
				conversation[0][2] = new Dialogue(false, 0, 2, new int[4] { 2, 2, 2, 2 }, dayCode);
				break;
		}

	}

}
