/*
 * Lists a story's stages, from Prepared through sending and reading to Done.
 */
namespace Mibelio.Data.KLE
{
    public enum StoryStatus {
        Prepared,
        Sending,
        Sent,
        ReceivedByInsurance,
        Received,
        Read,
        Failure,
        Rejected,
        Done,
    }
}
