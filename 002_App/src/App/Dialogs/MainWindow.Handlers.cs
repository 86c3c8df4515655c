using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Dialogs;

partial class MainWindow
{
	// Click 1 and ActionButton01: mount an image file.
	private void ygb(object sender, RoutedEventArgs e)
	{
		MountNewImage();
	}

	// The list's selection decides which commands are enabled.
	private void ygb(object sender, SelectionChangedEventArgs e)
	{
		ygm();
	}

	private void ygb(object sender, MouseButtonEventArgs e)
	{
	}

	private void ygb(object sender, KeyEventArgs e)
	{
	}

	// A disabled toolbar button is drawn half transparent.
	private void ygb(object sender, DependencyPropertyChangedEventArgs e)
	{
		if (sender is Button b)
		{
			b.Opacity = (bool)e.NewValue ? 1 : 0.5;
		}
	}

	private void ygc(object sender, MouseButtonEventArgs e)
	{
	}

	// Click 34 and the lock icons of the item template: the BitLocker job on the selected disks.
	[AsyncStateMachine(typeof(AwaitAndReportError))]
	private void ygd(object sender, RoutedEventArgs e)
	{
		AwaitAndReportError stateMachine = default(AwaitAndReportError);
		stateMachine.Builder = AsyncVoidMethodBuilder.Create();
		stateMachine.Owner = this;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
	}

	private void ygd(object sender, MouseButtonEventArgs e)
	{
		ygd(sender, (RoutedEventArgs)e);
	}

	[AsyncStateMachine(typeof(ProgressPollingState))]
	private Task ygd()
	{
		ProgressPollingState stateMachine = default(ProgressPollingState);
		stateMachine.Builder = AsyncTaskMethodBuilder.Create();
		stateMachine.Owner = this;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
		return stateMachine.Builder.Task;
	}

	// Click 15 and ActionButton04: behind the licence gate, the About box for an unlicensed copy.
	[AsyncStateMachine(typeof(ForwardEventStateMachine))]
	private void yge(object sender, RoutedEventArgs e)
	{
		ForwardEventStateMachine stateMachine = default(ForwardEventStateMachine);
		stateMachine.Builder = AsyncVoidMethodBuilder.Create();
		stateMachine.Owner = this;
		stateMachine.Sender = sender;
		stateMachine.RoutedArgs = e;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
	}

	// Click 35: the About and licence box.
	private void ygi(object sender, RoutedEventArgs e)
	{
		AboutWindow2.OpenAbout(this);
	}

	// Click 27 (checkable).
	[AsyncStateMachine(typeof(RunTaskWithErrorReport))]
	private void yhb(object sender, RoutedEventArgs e)
	{
		RunTaskWithErrorReport stateMachine = default(RunTaskWithErrorReport);
		stateMachine.Builder = AsyncVoidMethodBuilder.Create();
		stateMachine.Owner = this;
		stateMachine.State = -1;
		stateMachine.Builder.Start(ref stateMachine);
	}
}
