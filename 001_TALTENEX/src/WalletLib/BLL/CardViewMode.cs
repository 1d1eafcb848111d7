/*
 * Display modes for a card view, ranging from stacked and preview to tile and expanded.
 */
namespace WalletLib.BLL;

public enum CardViewMode
{
    Stacked,
    Preview,
    Display,
    Hidden,
    Tile,
    Expanded
}
