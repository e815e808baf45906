/*
 * Sends the tutorial id given at construction to Player/setTutorialComplete as tutorialId, raises
 * ServerSetTutorialComplete with it, and leaves the id readable in paramTutorialId.
 */
namespace Belletra
{
	/// <summary>
	/// Marks a tutorial done.
	/// </summary>
	public class NetServerSetTutorialComplete : NetBase
	{
		public NetServerSetTutorialComplete(int tutorialId)
		{
			paramTutorialId = tutorialId;
		}

		public int paramTutorialId { get; private set; }

		public override void GenerateRequest()
		{
			EventDispatch.GenerateEvent("ServerSetTutorialComplete", paramTutorialId);
		}

		protected override void DoRequest()
		{
			SetAction("Player/setTutorialComplete");
			WriteActionParamValue("tutorialId", paramTutorialId);
		}
	}
}
