/*
 * Contract for shop items: price and currency, board sprite, ownership check and purchase.
 */
using UnityEngine;

public interface IBuyable 
{	
	long GetPrice();
	NOOB_CURRENCY GetCurrency();
	Sprite GetBoardSprite();

	bool IsBought();
	bool Buy();

	PLAYER_CHAR PlayerChar{get;set;}
    NoobPlayer Player{get;set;}
}
