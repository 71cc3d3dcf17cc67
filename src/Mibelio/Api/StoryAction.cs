/*
 * Names whether a story is prepared, sent, or prepared and sent.
 */
namespace Mibelio.Api
{
	public enum StoryAction 
	{ 
		Prepare,
		Send,
		PrepareAndSend
	}
}
