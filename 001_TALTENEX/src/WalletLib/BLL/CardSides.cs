/*
 * Card faces as flags; Front is zero, so it stands for the case where Back is not set.
 */
using System;


namespace WalletLib.BLL;

[Flags]
public enum CardSides
{
    Front = 0x0000,
    Back  = 0x0001
}
