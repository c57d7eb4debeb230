/*
 * Declares a void callback type receiving two strings, originalContent and processedContent.
 */
namespace PelteDor.RegexBatchProcessor {
	public delegate void Matched(string originalContent, string processedContent);
}
