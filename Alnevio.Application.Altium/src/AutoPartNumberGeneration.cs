/*
 * Builds part numbers and vault HRIDs from a formula in which plain text is copied as is and each
 * brace-delimited tag, split by colons into tokens, inserts an attribute value or a counter with
 * formatting options. CreateTokenObjects first checks that braces pair up. It then walks the
 * formula with a cursor (lastCharPos), switching between constant runs and tags. Inside a tag,
 * each token is tried against the states that legalTransitions allows after the previous one, and
 * the matching action fills in that tag's AutoPartNumberTokenObject.
 * CreatePartNumberFromTokenObjects renders the collected objects in order against one vault
 * object, and the HRID methods keep advancing any autoinc or autodec counter until the rendered
 * text clashes with no vault item or sibling. All parse and counter state lives in instance
 * fields, so every parse discards the previous one's tokens, errors and counter values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alnevio.Platform.Analyser;
using Alnevio.Platform.Core;
using System.Windows.Forms;
using global::Altium.Sdk.DxpAppServer;

namespace Alnevio.Application.Altium
{
    /// <summary>
    /// An instance keeps its parse results between calls: CreateTokenObjects fills
    /// autoPartNumberTokenObjects, and later rendering and counter stepping read and change those
    /// same objects.
    /// </summary>
    internal class AutoPartNumberGeneration
    {

        #region PHHP Related

        /// <summary>
        /// Message text for each processing error, filled in by the constructor, so callers can
        /// turn the codes in allProcessingErrors into readable reasons.
        /// </summary>
        internal Dictionary<E_ProcessingErrors, string> errorCodeMessageMapping;
        /// <summary>
        /// Formula being parsed. ProcessFormula or the HRID methods set it before
        /// CreateTokenObjects reads it.
        /// </summary>
        string inputFormula = string.Empty;
        /// <summary>
        /// Maps each tag state to the action that tries to enter it with the current token. It is
        /// built in the constructor because the delegates bind to this instance's methods.
        /// </summary>
        Dictionary<E_TagStateDefintions, Action> processTokenActions = null;
        /// <summary>
        /// An action sets this to true only when the current token fitted it. TakeAction clears it
        /// before trying the actions and reads it after each one.
        /// </summary>
        bool lastActionSuccess = false;

        /// <summary>
        /// Attribute renditions and validators taken from the design project. When no project is
        /// given, both lists stay empty, so no token can ever match an attribute name.
        /// </summary>
        List<DataSourceRendition> baseComponentDataSourceRendition = new List<DataSourceRendition>();
        List<DataSourceValidator> baseComponentDataSourceValidator = new List<DataSourceValidator>();

        /// <summary>
        /// Errors from the most recent CreateTokenObjects call, which clears this list when it
        /// starts.
        /// </summary>
        internal List<E_ProcessingErrors> allProcessingErrors = new List<E_ProcessingErrors>();
        #region Key Definitions
        /// <summary>
        /// Keywords are compared against lowercased tokens. The single-letter ones are prefixes
        /// followed by a number, such as f3 or s100, and ProcessToken reads them.
        /// </summary>
        const string autoIncKeyword = "autoinc";
        const string autoDecKeyword = "autodec";
        const string upperCaseKeyword = "uc";
        const string lowerCaseKeyword = "lc";
        const string firstXKeyword = "f";
        const string lastXKeyword = "l";
        const string normaliseLengthXKeyword = "n";
        const string startXKeyword = "s";
        #endregion
        #region Process Flow Enums
        enum E_FormulaElement
        {
            EMPTY = 0,
            ERROR,
            CONSTANT,
            TAG
        };
        enum E_ProcessStateDefintions
        {
            IDLE = 0,
            PROCESSING_TAG,
            PROCESSING_CONSTANT,
            ERROR
        }
        internal enum E_ProcessingErrors
        {
            ERROR_START_TAG_WITHOUT_END = 0,
            ERROR_START_TAG_UNEXPECTED,
            ERROR_END_TAG_UNEXPECTED,
            ERROR_TAG_WITH_INVALID_CONTENT,
            ERROR_TAG_WITH_MALFORMED_CONTENT,
            ERROR_INVALID_FIRST_X,
            ERROR_INVALID_LAST_X,
            ERROR_INVALID_START_X,
            ERROR_INVALID_NORMALISE_X,
        }
        enum E_TagStateDefintions
        {
            IDLE = 0,
            TEXT_ATTRIBUTE,
            NUMERICAL_ATTRIBUTE,
            AUTO_DECREMENT,
            AUTO_INCREMENT,
            UPPER_CASE,
            LOWER_CASE,
            FIRST_X,
            LAST_X,
            START_X,
            NORMALISE_LENGTH_X
        };
        #endregion

        /// <summary>
        /// Kind of element at the cursor, set by DetermineNextFormulaElement and read by the IDLE
        /// branch of the parse loop.
        /// </summary>
        E_FormulaElement formulaElement = E_FormulaElement.EMPTY;
        /// <summary>
        /// Text of the current tag token, running from the cursor to the next separator or to the
        /// end tag.
        /// </summary>
        string token = string.Empty;
        /// <summary>
        /// Cursor into inputFormula. Every search helper looks only from here onward, and the parse
        /// steps advance it past what they consumed.
        /// </summary>
        int lastCharPos = 0;

        const string startTag = "{";
        const string endTag = "}";
        const string tokenSeparator = ":";

        /// <summary>
        /// Outer state of the parse loop: idle between elements, inside a tag, inside a constant
        /// run, or stopped by an error.
        /// </summary>
        E_ProcessStateDefintions activeProcessState = E_ProcessStateDefintions.IDLE;
        /// <summary>
        /// Last state entered inside the current tag. It decides which transitions TakeAction may
        /// try for the next token.
        /// </summary>
        E_TagStateDefintions activeTagState = E_TagStateDefintions.IDLE;
        /// <summary>
        /// Set by GetNextToken: nextTokenValid when a token was cut, endOfTag when that token was
        /// the last one before the closing brace.
        /// </summary>
        bool nextTokenValid = false;
        bool endOfTag = false;
        /// <summary>
        /// Token object for the tag being parsed. The first token's action creates it, and the
        /// modifier actions that follow change its fields.
        /// </summary>
        AutoPartNumberTokenObject activeAutoPartNumberTokenObject = null;
        /// <summary>
        /// Allowed token order inside a tag. The first token must be an attribute name, autodec or
        /// autoinc. Text attributes then take uc, lc, f and l, but after f or l only a case token
        /// may follow, so f5:uc:l2 is accepted while f5:l2 is not. Numerical attributes take one n,
        /// and counters take s followed by n. States with no entry, such as NORMALISE_LENGTH_X,
        /// allow no further token. Lists are tried in order, so an attribute name is tested before
        /// the counter keywords.
        /// </summary>
        Dictionary<E_TagStateDefintions, List<E_TagStateDefintions>> legalTransitions = new Dictionary<E_TagStateDefintions, List<E_TagStateDefintions>>
        {
            { E_TagStateDefintions.IDLE, new List<E_TagStateDefintions> {E_TagStateDefintions.TEXT_ATTRIBUTE, E_TagStateDefintions.NUMERICAL_ATTRIBUTE, E_TagStateDefintions.AUTO_DECREMENT, E_TagStateDefintions.AUTO_INCREMENT} },
            { E_TagStateDefintions.TEXT_ATTRIBUTE, new List<E_TagStateDefintions> { E_TagStateDefintions.UPPER_CASE, E_TagStateDefintions.LOWER_CASE, E_TagStateDefintions.FIRST_X, E_TagStateDefintions.LAST_X} },
            { E_TagStateDefintions.UPPER_CASE, new List<E_TagStateDefintions> {E_TagStateDefintions.FIRST_X, E_TagStateDefintions.LAST_X}} ,
            { E_TagStateDefintions.LOWER_CASE, new List<E_TagStateDefintions> {E_TagStateDefintions.FIRST_X, E_TagStateDefintions.LAST_X}} ,
            { E_TagStateDefintions.FIRST_X, new List<E_TagStateDefintions> {E_TagStateDefintions.UPPER_CASE, E_TagStateDefintions.LOWER_CASE} },
            { E_TagStateDefintions.LAST_X, new List<E_TagStateDefintions> {E_TagStateDefintions.UPPER_CASE, E_TagStateDefintions.LOWER_CASE} } ,
            { E_TagStateDefintions.NUMERICAL_ATTRIBUTE, new List<E_TagStateDefintions> {E_TagStateDefintions.NORMALISE_LENGTH_X}} ,
            { E_TagStateDefintions.AUTO_DECREMENT, new List<E_TagStateDefintions> {E_TagStateDefintions.START_X} },
            { E_TagStateDefintions.AUTO_INCREMENT, new List<E_TagStateDefintions> {E_TagStateDefintions.START_X} },
            { E_TagStateDefintions.START_X, new List<E_TagStateDefintions> {E_TagStateDefintions.NORMALISE_LENGTH_X} },
        };

        /// <summary>
        /// Token objects of the last parse, in formula order. Rendering walks them in that order,
        /// and the HRID methods change their startX values in place.
        /// </summary>
        List<AutoPartNumberTokenObject> autoPartNumberTokenObjects = new List<AutoPartNumberTokenObject>();
        #endregion

        #region PHHP Actions
        /// <summary>
        /// Matches the token, ignoring case, against friendly attribute names and needs exactly one
        /// match. The validator with the same attribute name must report string as its data type.
        /// First throws if no validator carries that attribute name.
        /// </summary>
        private void ProcessTokenTextAttribute()
        {
            if (baseComponentDataSourceRendition != null && baseComponentDataSourceValidator != null)
            {
                List<DataSourceRendition> matchedDataSourceRendition = baseComponentDataSourceRendition.Where(x => x.friendlyAttributeName.ToLower() == token.ToLower()).ToList();
                if (matchedDataSourceRendition.Count() == 1)
                {
                    if (baseComponentDataSourceValidator.Where(x => x.attributeName == matchedDataSourceRendition.First().attributeName).ToList().First().dataType == typeof(string))
                    {
                        activeAutoPartNumberTokenObject = new AutoPartNumberTokenObject(AutoPartNumberTokenObject.E_TokenType.TEXT);
                        activeAutoPartNumberTokenObject.attributeName = matchedDataSourceRendition.First().attributeName;
                        activeAutoPartNumberTokenObject.friendlyAttributeName = matchedDataSourceRendition.First().friendlyAttributeName;
                        activeTagState = E_TagStateDefintions.TEXT_ATTRIBUTE;
                        lastActionSuccess = true;
                    }
                }
            }
        }
        /// <summary>
        /// Same lookup as the text action, but it accepts int, long or decimal data types and
        /// creates a NUMERICAL token object.
        /// </summary>
        private void ProcessTokenNumericalAttribute()
        {
            if (baseComponentDataSourceRendition != null && baseComponentDataSourceValidator != null)
            {
                List<DataSourceRendition> matchedDataSourceRendition = baseComponentDataSourceRendition.Where(x => x.friendlyAttributeName.ToLower() == token.ToLower()).ToList();
                if (matchedDataSourceRendition.Count() == 1)
                {
                    List<DataSourceValidator> possibleDataSourceValidators = baseComponentDataSourceValidator.Where(x => x.attributeName == matchedDataSourceRendition.First().attributeName).ToList();
                    if (possibleDataSourceValidators.First().dataType == typeof(int) ||
                        possibleDataSourceValidators.First().dataType == typeof(long) ||
                        possibleDataSourceValidators.First().dataType == typeof(decimal))
                    {
                        activeAutoPartNumberTokenObject = new AutoPartNumberTokenObject(AutoPartNumberTokenObject.E_TokenType.NUMERICAL);
                        activeAutoPartNumberTokenObject.attributeName = matchedDataSourceRendition.First().attributeName;
                        activeAutoPartNumberTokenObject.friendlyAttributeName = matchedDataSourceRendition.First().friendlyAttributeName;
                        activeTagState = E_TagStateDefintions.NUMERICAL_ATTRIBUTE;
                        lastActionSuccess = true;
                    }
                }
            }
        }
        /// <summary>
        /// Opens a counter tag when the token equals autodec in any case. The counter's start value
        /// comes later from an s token.
        /// </summary>
        private void ProcessTokenAutoDecrement()
        {
            if (token.ToLower() == autoDecKeyword)
            {
                activeAutoPartNumberTokenObject = new AutoPartNumberTokenObject(AutoPartNumberTokenObject.E_TokenType.AUTO_DECREMENT);
                activeTagState = E_TagStateDefintions.AUTO_DECREMENT;
                lastActionSuccess = true;
            }
        }
        /// <summary>
        /// Opens a counter tag for autoinc in the same way as autodec.
        /// </summary>
        private void ProcessTokenAutoIncrement()
        {
            if (token.ToLower() == autoIncKeyword)
            {
                activeAutoPartNumberTokenObject = new AutoPartNumberTokenObject(AutoPartNumberTokenObject.E_TokenType.AUTO_INCREMENT);
                activeTagState = E_TagStateDefintions.AUTO_INCREMENT;
                lastActionSuccess = true;
            }
        }
        /// <summary>
        /// Only reachable after an attribute token has created the object, because legalTransitions
        /// offers case tokens only after TEXT_ATTRIBUTE, FIRST_X or LAST_X. So
        /// activeAutoPartNumberTokenObject is always set here.
        /// </summary>
        private void ProcessTokenUpperCase()
        {
            if (token.ToLower() == upperCaseKeyword)
            {
                activeAutoPartNumberTokenObject.upperCase = true;
                activeTagState = E_TagStateDefintions.UPPER_CASE;
                lastActionSuccess = true;
            }
        }
        /// <summary>
        /// Sets the lower-case flag on the tag's object. Rendering checks upper case first, so
        /// uc:f3:lc still gives upper case.
        /// </summary>
        private void ProcessTokenLowerCase()
        {
            if (token.ToLower() == lowerCaseKeyword)
            {
                activeAutoPartNumberTokenObject.lowerCase = true;
                activeTagState = E_TagStateDefintions.LOWER_CASE;
                lastActionSuccess = true;
            }
        }
        /// <summary>
        /// Takes a token such as f3 and sets firstX to 3. A token starting with f but carrying a
        /// bad number records ERROR_INVALID_FIRST_X. A token with another letter is left alone for
        /// the next transition in the list.
        /// </summary>
        private void ProcessTokenFirstX()
        {
            bool tokenFound;
            int? firstX = ProcessToken(firstXKeyword, 99, out tokenFound);
            if (firstX != null)
            {
                activeAutoPartNumberTokenObject.firstX = firstX;
                activeTagState = E_TagStateDefintions.FIRST_X;
                lastActionSuccess = true;
            }
            else
            {
                if (tokenFound)
                {
                    allProcessingErrors.AddUnique(E_ProcessingErrors.ERROR_INVALID_FIRST_X);
                }
            }
        }
        /// <summary>
        /// Takes a token such as l2 and sets lastX to 2. Because it is tried after the case
        /// actions, lc never reaches it from TEXT_ATTRIBUTE, but after uc the token lc is read here
        /// as l with a non-numeric value.
        /// </summary>
        private void ProcessTokenLastX()
        {
            bool tokenFound;
            int? lastX = ProcessToken(lastXKeyword, 99, out tokenFound);
            if (lastX != null)
            {
                activeAutoPartNumberTokenObject.lastX = lastX;
                activeTagState = E_TagStateDefintions.LAST_X;
                lastActionSuccess = true;
            }
            else
            {
                if (tokenFound)
                {
                    allProcessingErrors.AddUnique(E_ProcessingErrors.ERROR_INVALID_LAST_X);
                }
            }
        }
        /// <summary>
        /// The upper bound is Int32.MaxValue, so s accepts values from 1 to 2147483646. The parsed
        /// value becomes the counter's first value.
        /// </summary>
        private void ProcessTokenStartX()
        {
            bool tokenFound;
            int? startX = ProcessToken(startXKeyword, Int32.MaxValue, out tokenFound);
            if (startX != null)
            {
                activeAutoPartNumberTokenObject.startX = startX;
                activeTagState = E_TagStateDefintions.START_X;
                lastActionSuccess = true;
            }
            else
            {
                if (tokenFound)
                {
                    allProcessingErrors.AddUnique(E_ProcessingErrors.ERROR_INVALID_START_X);
                }
            }
        }
        /// <summary>
        /// Sets the minimum digit count used for zero padding, with the same 99 bound as f and l.
        /// </summary>
        private void ProcessTokenNormaliseLength()
        {
            bool tokenFound;
            int? normaliseLengthX = ProcessToken(normaliseLengthXKeyword, 99, out tokenFound);
            if (normaliseLengthX != null)
            {
                activeAutoPartNumberTokenObject.normaliseLengthX = normaliseLengthX;
                activeTagState = E_TagStateDefintions.NORMALISE_LENGTH_X;
                lastActionSuccess = true;
            }
            else
            {
                if (tokenFound)
                {
                    allProcessingErrors.AddUnique(E_ProcessingErrors.ERROR_INVALID_NORMALISE_X);
                }
            }
        }
        /// <summary>
        /// Recognises keyword-plus-number tokens. The token needs at least two characters, a first
        /// character equal to the keyword in any case, a remainder that int.TryParse accepts, and a
        /// value strictly between 0 and maxNumericalValue. With a bound of 99: f12 returns 12; f0
        /// and f99 return null with tokenFound true; x12 returns null with tokenFound false.
        /// </summary>
        private int? ProcessToken(string tokenKeyword, int maxNumericalValue, out bool tokenFound)
        {
            tokenFound = false;
            if (token.Length >= 2)
            {
                if (token[0].ToString().ToLower() == tokenKeyword)
                {
                    tokenFound = true;
                    int tokenNumber;
                    if (int.TryParse(token.Substring(1), out tokenNumber))
                    {
                        if (tokenNumber > 0 && tokenNumber < maxNumericalValue)
                        {
                            return tokenNumber;
                        }
                    }
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Parses the formula and then renders it against the component. Errors stay in
        /// allProcessingErrors, and the result holds only the tokens collected before the error, so
        /// a brace error gives an empty string.
        /// </summary>
        internal string ProcessFormula(string initInputFormula, ComponentObject componentObject)
        {
            inputFormula = initInputFormula;
            CreateTokenObjects();
            return CreatePartNumberFromTokenObjects(componentObject);
        }

        /// <summary>
        /// Resets every cursor and state field, so calling it again discards the earlier tokens and
        /// restores counters to their s values. For PN-{autoinc:s100:n6}, the loop yields a
        /// constant PN- and an AUTO_INCREMENT object with startX 100 and normaliseLengthX 6, which
        /// renders as PN-000100.
        /// </summary>
        private void CreateTokenObjects()
        {
            lastCharPos = 0;
            activeProcessState = E_ProcessStateDefintions.IDLE;
            activeTagState = E_TagStateDefintions.IDLE;
            nextTokenValid = false;
            endOfTag = false;
            token = string.Empty;
            autoPartNumberTokenObjects.Clear();
            allProcessingErrors.Clear();
            bool done = false;
            // A brace mismatch stops parsing before any token object is made.
            if (ValidateAllTags())
            {
                while (!done)
                {
                    switch (activeProcessState)
                    {
                        case E_ProcessStateDefintions.IDLE:
                            // Cleared so that, if no first token of the next tag succeeds, the
                            // end-of-tag check sees null and records invalid content.
                            activeAutoPartNumberTokenObject = null;
                            DetermineNextFormulaElement();
                            if (formulaElement == E_FormulaElement.TAG)
                            {
                                // Tag-local state starts fresh for every tag. The cursor already
                                // sits just after the opening brace.
                                activeTagState = E_TagStateDefintions.IDLE;
                                nextTokenValid = false;
                                endOfTag = false;
                                token = string.Empty;
                                activeProcessState = E_ProcessStateDefintions.PROCESSING_TAG;
                            }
                            else if (formulaElement == E_FormulaElement.CONSTANT)
                            {
                                activeProcessState = E_ProcessStateDefintions.PROCESSING_CONSTANT;
                            }
                            else if (formulaElement == E_FormulaElement.ERROR)
                            {
                                activeProcessState = E_ProcessStateDefintions.ERROR;
                                done = true;
                            }
                            else
                                done = true;
                            break;
                        case E_ProcessStateDefintions.PROCESSING_TAG:
                            // Reads one token and moves the cursor past its separator, or past the
                            // closing brace when it is the tag's last token.
                            GetNextToken();
                            if (nextTokenValid)
                            {
                                // A token that fits none of the allowed transitions fails the
                                // whole tag. Any keyword-specific error recorded by the actions is
                                // kept alongside this one.
                                if (!TakeAction())
                                {
                                    allProcessingErrors.AddUnique(E_ProcessingErrors.ERROR_TAG_WITH_MALFORMED_CONTENT);
                                    activeProcessState = E_ProcessStateDefintions.ERROR;
                                }
                            }
                            // A tag is finished only at its last token. A built object is stored
                            // unless a token failed. A tag that failed without ever getting an
                            // object also lands here, so {} or an unknown attribute name records
                            // both the malformed and the invalid-content errors.
                            if (endOfTag && (activeProcessState != E_ProcessStateDefintions.ERROR || activeAutoPartNumberTokenObject == null))
                            {
                                if (activeAutoPartNumberTokenObject != null)
                                {
                                    autoPartNumberTokenObjects.Add(activeAutoPartNumberTokenObject);
                                    activeProcessState = E_ProcessStateDefintions.IDLE;
                                }
                                else
                                {
                                    allProcessingErrors.AddUnique(E_ProcessingErrors.ERROR_TAG_WITH_INVALID_CONTENT);
                                    activeProcessState = E_ProcessStateDefintions.ERROR;
                                }
                            }
                            break;
                        case E_ProcessStateDefintions.PROCESSING_CONSTANT:
                            // Text from the cursor up to the next opening brace, or up to the end,
                            // becomes a single constant object.
                            AutoPartNumberTokenObject constantTokenObject = new AutoPartNumberTokenObject(AutoPartNumberTokenObject.E_TokenType.CONSTANT);
                            constantTokenObject.constantValue = GetConstantElement();
                            autoPartNumberTokenObjects.Add(constantTokenObject);
                            activeProcessState = E_ProcessStateDefintions.IDLE;
                            break;
                        case E_ProcessStateDefintions.ERROR:
                            done = true;
                            break;
                    }
                }
            }
        }
        #region Validation
        /// <summary>
        /// Single pass that allows no nesting. A second { before a } records START_TAG_UNEXPECTED,
        /// a } with no open { records END_TAG_UNEXPECTED, and the scan stops at the first mismatch.
        /// In A{x}}B the second } fails. A last { left open passes here and is caught by
        /// DetermineNextFormulaElement.
        /// </summary>
        private bool ValidateAllTags()
        {
            bool tagError = false;
            bool startTagHasStarted = false;
            for (int index = 0; index < inputFormula.Length; index++)
            {
                if (inputFormula[index].ToString() == startTag)
                {
                    if (!startTagHasStarted)
                        startTagHasStarted = true;
                    else
                    {
                        allProcessingErrors.AddUnique(E_ProcessingErrors.ERROR_START_TAG_UNEXPECTED);
                        tagError = true;
                        break;
                    }
                }
                else if (inputFormula[index].ToString() == endTag)
                {
                    if (startTagHasStarted)
                        startTagHasStarted = false;
                    else
                    {
                        allProcessingErrors.AddUnique(E_ProcessingErrors.ERROR_END_TAG_UNEXPECTED);
                        tagError = true;
                        break;
                    }
                }
            }
            return !tagError;
        }
        /// <summary>
        /// Tries each state allowed after the current tag state, in list order, running its action,
        /// and stops at the first one that sets lastActionSuccess. A state with no entry in
        /// legalTransitions accepts nothing, so the result is false.
        /// </summary>
        private bool TakeAction()
        {
            bool result = false;
            lastActionSuccess = false;

            if (legalTransitions.ContainsKey(activeTagState))
            {
                foreach (E_TagStateDefintions transition in legalTransitions[activeTagState])
                {
                    if (processTokenActions.ContainsKey(transition) && processTokenActions[transition] != null)
                    {
                        processTokenActions[transition].Invoke();
                        if (lastActionSuccess)
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }

            return result;
        }
        #endregion
        #region Parsing
        /// <summary>
        /// Classifies the element at the cursor. An opening brace with a closing brace somewhere
        /// after it is a TAG, and the cursor steps past the brace. One without a closing brace is
        /// an ERROR. Any other character starts a CONSTANT, and a cursor at the end means EMPTY.
        /// </summary>
        private void DetermineNextFormulaElement()
        {
            if (lastCharPos < inputFormula.Length)
            {
                if (inputFormula[lastCharPos].ToString() == startTag)
                {
                    if (GetEndTagPosition() != null)
                    {
                        formulaElement = E_FormulaElement.TAG;
                        lastCharPos++;
                    }
                    else
                    {
                        formulaElement = E_FormulaElement.ERROR;
                        allProcessingErrors.AddUnique(E_ProcessingErrors.ERROR_START_TAG_WITHOUT_END);
                    }
                }
                else
                    formulaElement = E_FormulaElement.CONSTANT;
            }
            else
                formulaElement = E_FormulaElement.EMPTY;
        }
        /// <summary>
        /// Cuts the next token from the cursor. A colon counts only if it comes before the closing
        /// brace, since it could otherwise belong to later text. In {name}A:B, with the cursor
        /// after the brace, the token is name and endOfTag is set.
        /// </summary>
        private void GetNextToken()
        {
            nextTokenValid = false;

            int? nextTokenSeparatorPos = GetNextTokenSeparatorPosition();
            int? endTagPos = GetEndTagPosition();
            if (endTagPos != null)
            {
                if (nextTokenSeparatorPos != null)
                {
                    if (nextTokenSeparatorPos < endTagPos && nextTokenSeparatorPos.HasValue && endTagPos.HasValue)
                    {
                        token = inputFormula.Substring(lastCharPos, nextTokenSeparatorPos.Value - lastCharPos);
                        nextTokenValid = true;
                    }
                }

                if (!nextTokenValid)
                {
                    nextTokenSeparatorPos = endTagPos;
                    token = inputFormula.Substring(lastCharPos, nextTokenSeparatorPos.Value - lastCharPos);
                    nextTokenValid = true;
                    endOfTag = true;
                }
            }
            // Moves past the separator or closing brace that was used, so the cursor points at the
            // next token or at the text after the tag.
            if (nextTokenSeparatorPos != null)
                lastCharPos = nextTokenSeparatorPos.Value + 1;
        }
        /// <summary>
        /// Unlike tags, the cursor stops on the opening brace, so that DetermineNextFormulaElement
        /// can see it. In AB{x} the constant is AB and the cursor ends at 2.
        /// </summary>
        private string GetConstantElement()
        {
            int? startTagPos = GetStartTagPosition();
            string constantElement = string.Empty;
            if (startTagPos != null)
            {
                constantElement = inputFormula.Substring(lastCharPos, startTagPos.Value - lastCharPos);
                lastCharPos = startTagPos.Value;
            }
            else
            {
                constantElement = inputFormula.Substring(lastCharPos);
                lastCharPos = inputFormula.Length;
            }
            return constantElement;
        }
        private int? GetStartTagPosition()
        {
            return GetCharPosFromFormula(startTag);
        }
        private int? GetEndTagPosition()
        {
            return GetCharPosFromFormula(endTag);
        }
        private int? GetNextTokenSeparatorPosition()
        {
            return GetCharPosFromFormula(tokenSeparator);
        }
        /// <summary>
        /// Searches only from the cursor and returns an absolute index: with the cursor at 4 and a
        /// colon 7 characters further on, the result is 11. Returns null when the text is not
        /// found.
        /// </summary>
        private int? GetCharPosFromFormula(string searchChar)
        {
            string workingInputFormula = inputFormula.Substring(lastCharPos);
            if (workingInputFormula.Contains(searchChar))
            {
                return workingInputFormula.IndexOf(searchChar) + lastCharPos;
            }
            else
                return null;
        }
        #endregion
        /// <summary>
        /// Renders each token object in order and concatenates the results. Attribute tokens read
        /// their value from vaultObject through QuarkElementNormalised. When vaultObject is null,
        /// attribute tokens read no value and take the numeric path.
        /// </summary>
        private string CreatePartNumberFromTokenObjects(AlnevioVaultObject vaultObject = null)
        {
            StringBuilder resultPartNumber = new StringBuilder();

            foreach (AutoPartNumberTokenObject apno in autoPartNumberTokenObjects)
            {
                object tokenValue = null;
                bool stringAttribute = false;
                switch (apno.tokenType)
                {
                    case AutoPartNumberTokenObject.E_TokenType.CONSTANT:
                        resultPartNumber.Append(apno.constantValue);
                        break;
                    case AutoPartNumberTokenObject.E_TokenType.NUMERICAL:
                        if (vaultObject != null)
                        {
                            tokenValue = vaultObject.QuarkElementNormalised(apno.attributeName);
                        }
                        break;
                    case AutoPartNumberTokenObject.E_TokenType.TEXT:
                        if (vaultObject != null)
                        {
                            tokenValue = vaultObject.QuarkElementNormalised(apno.attributeName);
                            stringAttribute = true;
                        }
                        break;
                    // ENUM tokens are rendered like TEXT tokens, reading the attribute and
                    // applying the string formatting options.
                    case AutoPartNumberTokenObject.E_TokenType.ENUM:
                        if (vaultObject != null)
                        {
                            tokenValue = vaultObject.QuarkElementNormalised(apno.attributeName);
                            stringAttribute = true;
                        }
                        break;
                    // Counters render their current startX. Reading Value throws when the tag had
                    // no s token, because startX is then unset.
                    case AutoPartNumberTokenObject.E_TokenType.AUTO_INCREMENT:
                        tokenValue = apno.startX.Value;
                        break;
                    case AutoPartNumberTokenObject.E_TokenType.AUTO_DECREMENT:
                        tokenValue = apno.startX.Value;
                        break;
                }
                if (apno.tokenType != AutoPartNumberTokenObject.E_TokenType.CONSTANT)
                {
                    // Case is applied first, with upper case winning if both flags are set, then
                    // firstX, then lastX. With the value abcdefg and uc:f5:l2, the text becomes
                    // ABCDE and then DE. Text no longer than a limit is left whole.
                    if (stringAttribute)
                    {
                        string outStr = tokenValue.ToStringEx();
                        if (apno.upperCase)
                            outStr = outStr.ToUpper();
                        else if (apno.lowerCase)
                            outStr = outStr.ToLower();
                        if (apno.firstX != null)
                        {
                            if (outStr.Length > apno.firstX.Value)
                            {
                                outStr = outStr.Substring(0, apno.firstX.Value);
                            }
                        }
                        if (apno.lastX != null)
                        {
                            if (outStr.Length > apno.lastX.Value)
                            {
                                outStr = outStr.Substring(outStr.Length - apno.lastX.Value, apno.lastX.Value);
                            }
                        }
                        resultPartNumber.Append(outStr);
                    }
                    else
                    {
                        // The value is parsed as a long, and text that does not parse, such as
                        // 12.5, becomes 0. Zeros are prefixed up to normaliseLengthX characters of
                        // the decimal text: 42 with n5 gives 00042, and a number that is already
                        // long enough is left as it is.
                        long parsedNumber;
                        if (!long.TryParse(tokenValue.ToStringEx(), out parsedNumber))
                        {
                            parsedNumber = 0;
                        }
                        StringBuilder normalisedNumber = new StringBuilder();
                        if (apno.normaliseLengthX != null)
                        {
                            if (parsedNumber.ToStringEx().Length < apno.normaliseLengthX.Value)
                            {
                                for (int index = parsedNumber.ToStringEx().Length; index < apno.normaliseLengthX.Value; index++)
                                {
                                    normalisedNumber.Append("0");
                                }
                            }
                        }
                        normalisedNumber.Append(parsedNumber);
                        resultPartNumber.Append(normalisedNumber);
                    }
                }
            }

            return resultPartNumber.ToStringEx();
        }
        /// <summary>
        /// Prefixes placed in front of generated HRIDs for components, symbols and footprints.
        /// </summary>
        internal const string VAULT_COMPONENT_HRID_PREFIX = "CMP-";
        internal const string VAULT_SYMBOL_HRID_PREFIX = "SYM-";
        internal const string VAULT_FOOTPRINT_HRID_PREFIX = "PCC-";

        /// <summary>
        /// Without a design project, the attribute lists stay empty, so only constants and counters
        /// can be parsed. The action map and the messages are built in every case.
        /// </summary>
        internal AutoPartNumberGeneration(DesignProjectModelObject designProjectModelObject = null)
        {
            if (designProjectModelObject != null)
            {
                baseComponentDataSourceRendition = designProjectModelObject.DynamicDataSourceRenditionCO.CreateNewDataSourceRendition();
                baseComponentDataSourceValidator = designProjectModelObject.DynamicDataSourceValidatorCO.CreateNewDataSourceValidator();
            }

            processTokenActions = new Dictionary<E_TagStateDefintions, Action>
            {
                { E_TagStateDefintions.TEXT_ATTRIBUTE, ProcessTokenTextAttribute}, 
                { E_TagStateDefintions.NUMERICAL_ATTRIBUTE, ProcessTokenNumericalAttribute}, 
                { E_TagStateDefintions.AUTO_DECREMENT, ProcessTokenAutoDecrement}, 
                { E_TagStateDefintions.AUTO_INCREMENT, ProcessTokenAutoIncrement}, 
                { E_TagStateDefintions.UPPER_CASE, ProcessTokenUpperCase}, 
                { E_TagStateDefintions.LOWER_CASE, ProcessTokenLowerCase}, 
                { E_TagStateDefintions.FIRST_X, ProcessTokenFirstX}, 
                { E_TagStateDefintions.LAST_X, ProcessTokenLastX}, 
                { E_TagStateDefintions.START_X, ProcessTokenStartX}, 
                { E_TagStateDefintions.NORMALISE_LENGTH_X, ProcessTokenNormaliseLength}
            };

            errorCodeMessageMapping = new Dictionary<E_ProcessingErrors, string>
            {
            { E_ProcessingErrors.ERROR_START_TAG_WITHOUT_END, "Start tag '" + startTag + "' without corresponding end tag '" + endTag + "'" },
            { E_ProcessingErrors.ERROR_START_TAG_UNEXPECTED, "Start tag '" + startTag + "' unexpected. Ensure an end tag '" + endTag + "' follows a start tag" },
            { E_ProcessingErrors.ERROR_END_TAG_UNEXPECTED, "End tag '" + endTag + "' unexpected. Ensure a start tag '" + startTag + "' preceeds an end tag" },
            { E_ProcessingErrors.ERROR_TAG_WITH_INVALID_CONTENT, "Found tag with invalid content" },
            { E_ProcessingErrors.ERROR_TAG_WITH_MALFORMED_CONTENT, "Found tag with malformed content" },
            { E_ProcessingErrors.ERROR_INVALID_FIRST_X, "Invalid value following '" + firstXKeyword + "' (first) keyword. Ensure it is between 1 and 99" },
            { E_ProcessingErrors.ERROR_INVALID_LAST_X, "Invalid value following '" + lastXKeyword + "' (last) keyword. Ensure it is between 1 and 99" },
            { E_ProcessingErrors.ERROR_INVALID_START_X, "Invalid value following '" + startXKeyword + "' (start) keyword. Ensure it is between 1 and " + Int32.MaxValue.ToString() },
            { E_ProcessingErrors.ERROR_INVALID_NORMALISE_X, "Invalid value following '" + normaliseLengthXKeyword + "' (normalise) keyword. Ensure it is between 1 and 99" },
            };
        }

        /// <summary>
        /// Assigns HRIDs to components, symbols and footprints that are not yet in the vault, using
        /// the component HRID formula from preferences. A blank formula leaves every HRID
        /// unchanged. CreateTokenObjects runs before each group so that counters restart at their s
        /// value for that group, because GenerateNewHRID advances them in place.
        /// </summary>
        public void GenerateNewHRIDs(DesignProjectModelObject designProjectModelObject, VaultModelObject vaultModelObject)
        {
            inputFormula = AlnevioPreferences.VaultComponentHRIDFormula;
            if (inputFormula.Trim() != string.Empty)
            {
                CreateTokenObjects();
                foreach (GroupedComponentObject aUniqueComponentObject in designProjectModelObject.UniqueComponentObjects)
                {
                    if (!aUniqueComponentObject.ExistsInVault)
                    {
                        // The other unique components are passed for duplicate and clash checks.
                        // The resulting HRID is then copied to every component object grouped
                        // under this one.
                        GenerateNewHRID(vaultModelObject, aUniqueComponentObject, (from x in designProjectModelObject.UniqueComponentObjects.Except(new List<GroupedComponentObject> { aUniqueComponentObject }) select x as AlnevioVaultObject).ToList(), VAULT_COMPONENT_HRID_PREFIX);
                        aUniqueComponentObject.associatedComponentObjects.ForEach(x => x.ItemHRID = aUniqueComponentObject.ItemHRID);
                    }
                }
                CreateTokenObjects();
                foreach (SymbolObject aUniqueSymbolObject in designProjectModelObject.DistinctSymbolObjects)
                {
                    if (!aUniqueSymbolObject.ExistsInVault)
                    {
                        // A symbol first reuses an HRID from its parent component's vault symbols.
                        // Failing that, it looks for a symbol item linked to the parent's vault
                        // item.
                        GroupedComponentObject parentVaultGroupedComponentObject = designProjectModelObject.GetVaultParentComponentObject(aUniqueSymbolObject);
                        if (parentVaultGroupedComponentObject.VaultSymbols.Any(x => x.ItemHRID.ToStringEx() != string.Empty))
                        {
                            aUniqueSymbolObject.ItemHRID = parentVaultGroupedComponentObject.VaultSymbols.Find(x => x.ItemHRID.ToStringEx() != string.Empty).ItemHRID;
                        }
                        else if (parentVaultGroupedComponentObject.AssociatedVaultItem != null)
                        {
                            // Try to find an alternative symbol AlnevioVaultObject via VaultItemRevisionLink
                            List<string> linkedChildItems = (from x in vaultModelObject.AllVaultItemRevisionLink where x.ParentItemRevisionGUID == parentVaultGroupedComponentObject.AssociatedVaultItem.EffectiveRevision().GUID select x.ChildItemRevisionGUID).ToList();
                            // Picks a vault item that has a revision listed as a linked child of
                            // the parent's effective revision and whose content type GUID equals
                            // the fixed value.
                            VaultItem symbolVaultItem = (from x in vaultModelObject.AllVaultItems where (from y in x.Revisions where linkedChildItems.Contains(y.GUID) select y).Any() select x).ToList().Find(x => x.ContentTypeGUID == "CB22DA24-E317-11DF-B822-12313F0024A2");
                            if (symbolVaultItem != null)
                                aUniqueSymbolObject.ItemHRID = symbolVaultItem.HRID;
                        }

                        // Only a symbol still without an HRID gets a generated one. Its attributes
                        // are read from the parent component, passed as alternateTokenObject.
                        if (aUniqueSymbolObject.ItemHRID == string.Empty)
                        {
                            GenerateNewHRID(vaultModelObject, aUniqueSymbolObject, (from x in designProjectModelObject.DistinctSymbolObjects.Except(new List<SymbolObject> { aUniqueSymbolObject }) select x as AlnevioVaultObject).ToList(), VAULT_SYMBOL_HRID_PREFIX, parentVaultGroupedComponentObject);
                        }
                    }
                }
                CreateTokenObjects();
                foreach (FootprintObject aUniqueFootprintObject in designProjectModelObject.DistinctFootprintObjects)
                {
                    if (!aUniqueFootprintObject.ExistsInVault)
                    {
                        // Footprints skip the reuse step and always get a generated HRID, rendered
                        // from the parent component's attributes.
                        GenerateNewHRID(vaultModelObject, aUniqueFootprintObject, (from x in designProjectModelObject.DistinctFootprintObjects.Except(new List<FootprintObject> { aUniqueFootprintObject }) select x as AlnevioVaultObject).ToList(), VAULT_FOOTPRINT_HRID_PREFIX, designProjectModelObject.GetVaultParentComponentObject(aUniqueFootprintObject));
                    }
                }
            }
        }
        /// <summary>
        /// Renders the prefixed HRID from alternateTokenObject when it is given, otherwise from
        /// vaultObject. Clash handling runs only when the formula has a counter; without one, the
        /// rendered HRID is kept even if it duplicates another.
        /// </summary>
        private void GenerateNewHRID(VaultModelObject vaultModelObject, AlnevioVaultObject vaultObject, List<AlnevioVaultObject> allVaultObjects, string prefix = "", AlnevioVaultObject alternateTokenObject = null)
        {
            vaultObject.ItemHRID = prefix + CreatePartNumberFromTokenObjects((alternateTokenObject == null) ? vaultObject : alternateTokenObject);
            if (autoPartNumberTokenObjects.Any(x => x.tokenType == AutoPartNumberTokenObject.E_TokenType.AUTO_INCREMENT) ||
                autoPartNumberTokenObjects.Any(x => x.tokenType == AutoPartNumberTokenObject.E_TokenType.AUTO_DECREMENT))
            {
                if (allVaultObjects != null)
                {
                    // An equivalent object, with the same VaultKeyValue, that already has an HRID
                    // passes that HRID on, so equal items share a number instead of using up a new
                    // one.
                    if (allVaultObjects.Any(x => x.VaultKeyValue() == vaultObject.VaultKeyValue() && x.ItemHRID.ToStringEx() != string.Empty))
                    {
                        vaultObject.ItemHRID = allVaultObjects.Find(x => x.VaultKeyValue() == vaultObject.VaultKeyValue() && x.ItemHRID.ToStringEx() != string.Empty).ItemHRID;
                    }
                    else
                    {
                        // Steps every counter and renders again until the HRID, compared ignoring
                        // case, matches no vault item and no sibling. The counters are left
                        // advanced, so the next object starts from there: with X{autoinc:s1:n3}
                        // and CMP-X001 already taken, this object gets CMP-X002, and the next
                        // object first tries CMP-X002 and then moves on.
                        while (vaultModelObject.AllVaultItems.Any(x => x.HRID.ToLower() == vaultObject.ItemHRID.ToLower()) || allVaultObjects.Any(x => x.ItemHRID.ToLower() == vaultObject.ItemHRID.ToLower()))
                        {
                            autoPartNumberTokenObjects.Where(x => x.tokenType == AutoPartNumberTokenObject.E_TokenType.AUTO_INCREMENT).ToList().ForEach(x => x.startX = x.startX + 1);
                            autoPartNumberTokenObjects.Where(x => x.tokenType == AutoPartNumberTokenObject.E_TokenType.AUTO_DECREMENT).ToList().ForEach(x => x.startX = x.startX - 1);
                            vaultObject.ItemHRID = prefix + CreatePartNumberFromTokenObjects((alternateTokenObject == null) ? vaultObject : alternateTokenObject);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Produces one prefixed HRID from the component formula without a vault object, so only
        /// constants and counters carry meaning. A blank formula leaves newItemHRID unchanged.
        /// </summary>
        public void GenerateNewHRID(VaultModelObject vaultModelObject, ref string newItemHRID, List<string> pendingHRIDs, string prefix = "")
        {
            inputFormula = AlnevioPreferences.VaultComponentHRIDFormula;
            if (inputFormula.Trim() != string.Empty)
            {
                CreateTokenObjects();
                string testItemHRID = prefix + CreatePartNumberFromTokenObjects();
                if (autoPartNumberTokenObjects.Any(x => x.tokenType == AutoPartNumberTokenObject.E_TokenType.AUTO_INCREMENT) ||
                    autoPartNumberTokenObjects.Any(x => x.tokenType == AutoPartNumberTokenObject.E_TokenType.AUTO_DECREMENT))
                {
                    // Vault HRIDs are compared ignoring case, while pendingHRIDs must match
                    // exactly, because List.Contains uses ordinary string equality.
                    while (vaultModelObject.AllVaultItems.Any(x => x.HRID.ToLower() == testItemHRID.ToLower()) || pendingHRIDs.Contains(testItemHRID))
                    {
                        autoPartNumberTokenObjects.Where(x => x.tokenType == AutoPartNumberTokenObject.E_TokenType.AUTO_INCREMENT).ToList().ForEach(x => x.startX = x.startX + 1);
                        autoPartNumberTokenObjects.Where(x => x.tokenType == AutoPartNumberTokenObject.E_TokenType.AUTO_DECREMENT).ToList().ForEach(x => x.startX = x.startX - 1);
                        testItemHRID = prefix + CreatePartNumberFromTokenObjects();
                    }
                }
                newItemHRID = testItemHRID;
            }
        }
    }
}
