/*
 * Sorts RxInteraction.Command.RecoveryOption values into groups used for branching, and lets a
 * ReactiveCommand be started off the calling thread. The groups overlap: Continue is both positive
 * and progressive.
 */
using System;
using System.Threading.Tasks;
using ReactiveUI;
using static AlreTor.BLL.RxUI.RxInteraction;
using static AlreTor.BLL.RxUI.RxInteraction.Command;

namespace AlreTor.BLL.RxUI
{
	public static class RxInteractionCommandRecoveryOptionExtensions
	{
		public static bool IsPositive(this RecoveryOption option) => option switch
		{
			RecoveryOption.Yes or RecoveryOption.Confirm or RecoveryOption.Approve or RecoveryOption.Continue => true,
			_ => false
		};

		public static bool IsNegative(this RecoveryOption option) => option switch
		{
			RecoveryOption.No or RecoveryOption.Cancel or RecoveryOption.Abort => true,
			_ => false
		};

		public static bool IsNeutral(this RecoveryOption option) => option switch
		{
			RecoveryOption.None => true,
			_ => false
		};

		/// <summary>
		/// None counts as neutral, so this is true for None, No, Cancel and Abort.
		/// </summary>
		public static bool IsNegativeOrNeutral(this RecoveryOption option) => option.IsNegative() || option.IsNeutral();

		/// <summary>
		/// Delete counts as progressive, but it is not positive.
		/// </summary>
		public static bool IsProgressive(this RecoveryOption option) => option switch
		{
			RecoveryOption.Save or RecoveryOption.Retry or RecoveryOption.Delete or RecoveryOption.Continue => true,
			_ => false
		};

		public static bool IsAwaiting(this RecoveryOption option) => option switch
		{
			RecoveryOption.Awaiting => true,
			_ => false
		};

		public static bool IsCompleted(this RecoveryOption option) => option switch
		{
			RecoveryOption.Completed => true,
			_ => false
		};

		public static bool IsCustom(this RecoveryOption option) => option switch
		{
			RecoveryOption.Custom1 or RecoveryOption.Custom2 or RecoveryOption.Custom3 => true,
			_ => false
		};
	}

	public static class ReactiveCommandExtensions
	{
		/// <summary>
		/// Task.Run makes the Execute call on a thread-pool thread and returns immediately. The
		/// subscription is thrown away, so the caller cannot wait for the command, see its output
		/// or dispose the subscription.
		/// </summary>
		public static void ExecuteFromTask<TInput, TOutput>(this ReactiveUI.ReactiveCommand<TInput, TOutput> command)
		{
			_ = Task.Run(() =>
			{
				_ = command.Execute().Subscribe();
			});
		}
	}
}
