/*
 * Describes one token of an automatically built part number: its kind, the constant or attribute
 * it uses, case options and optional numeric settings. The nullable ints stay null unless set,
 * except startX, which the constructor sets to 0 for counting tokens.
 */
namespace Alnevio.Application.Altium
{
    internal class AutoPartNumberTokenObject
    {
        internal enum E_TokenType { CONSTANT, ENUM, TEXT, NUMERICAL, AUTO_DECREMENT, AUTO_INCREMENT  }

        internal E_TokenType tokenType;

        internal string constantValue;
        internal string attributeName;
        internal string friendlyAttributeName;
        
        internal bool upperCase;
        internal bool lowerCase;

        internal int? firstX;
        internal int? lastX;
        internal int? startX;
        internal int? normaliseLengthX;

        internal AutoPartNumberTokenObject(E_TokenType initTokenType)
        {
            tokenType = initTokenType;
            if(tokenType == E_TokenType.AUTO_INCREMENT || tokenType == E_TokenType.AUTO_DECREMENT)
            {
                startX = 0;
            }
        }
    }
}
