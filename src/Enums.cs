/// <summary>
/// Shared enumerations: anchor positions on a three-by-three grid, animation directions, floor
/// fragment kinds with and without a window, game modes, the two currencies, overlay and pickup
/// kinds, and the playable characters.
/// </summary>
public enum ANCHOR_POS
{
	ANCHOR_LEFT_TOP,
	ANCHOR_LEFT_CENTER,
	ANCHOR_LEFT_BOTTOM,
	
	ANCHOR_MIDDLE_TOP,
	ANCHOR_MIDDLE_CENTER,
	ANCHOR_MIDDLE_BOTTOM,
	
	ANCHOR_RIGHT_TOP,
	ANCHOR_RIGHT_CENTER,
	ANCHOR_RIGHT_BOTTOM
}

public enum AnimDirection
{
	Top,
	Bottom
}

public enum FRAG_TYPE
{
	FRAG_BLANK,
	FRAG_LEFT,
	FRAG_RIGHT,
	FRAG_BLANK_NO_WINDOW,
	FRAG_LEFT_NO_WINDOW,
	FRAG_RIGHT_NO_WINDOW
}

public enum MODE
{
	MODE_MAIN_MENU,
	MODE_INGAME,
	MODE_OPTIONS,
	MODE_SHOP,
	MODE_CREDIT
}
		
public enum NOOB_CURRENCY
{
	COIN,
	DIAMOND
}

public enum OverlayType
{
	Market,
	Notification
}

public enum PICKUP_TYPE
{
	Coin,
	Diamond
}

public enum PLAYER_CHAR
{
	CHAR_TOM,
	CHAR_DROGO,
	CHAR_OMAHA,
	CHAR_BILLY,
    CHAR_BROOT,
    CHAR_HAMMER
}
