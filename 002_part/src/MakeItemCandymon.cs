public class MakeItemCandymon : Candymon
{
}
