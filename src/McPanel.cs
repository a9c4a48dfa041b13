using lib;

/// <summary>
/// One multiple-choice question panel; its lib.Answer children are the options.
/// </summary>
public class McPanel : ActivityObject
{
}
