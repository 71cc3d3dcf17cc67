/*
 * Names the kind of exchange: declaration, synchronization or polling.
 */
namespace Mibelio.Api
{
	public enum XmlOperation 
	{ 
		Declaration, 
		Synchronization,
		Polling
	}


}
