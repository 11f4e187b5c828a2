public class LanguageManager
{
    public static string buy = "BUY"; // word on the buy button
}
