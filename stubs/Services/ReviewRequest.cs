// Stand-in for the store review prompt: keeps the last address asked for and how often; opens nothing.
public static class ReviewRequest
{
	public static string lastUrl;
	public static int count;

	public static void PopReviewRequest(string url) { lastUrl = url; count++; }
}
