/*
 * Wraps a view configuration in a Descriptor-type command and passes it to the LegacyUserMessages
 * interaction, using a thread-pool task.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace AlreTor.BLL.RxUI
{
	public class RxViewInteraction
	{
		public static void Start(RxViewInteractionConfiguration configuration)
		{
			// Start returns without waiting for the handler, and the command that comes back is
			// ignored.
			_ = Task.Run(async () =>
			{
				_ = await ViewInteraction(configuration);
			});
		}

		static async Task<RxInteraction.Command> ViewInteraction(RxViewInteractionConfiguration configuration)
		{
			var cmd = new RxInteraction.Command
			{
				InteractionType = RxInteraction.Command.InteractionTypes.Descriptor,
				Descriptor = configuration
			};

			await AlreTor.BLL.RxUI.RxInteraction.Interactions.LegacyUserMessages.Handle(cmd);

			return cmd;
		}
	}
}
