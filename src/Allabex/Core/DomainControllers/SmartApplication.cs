namespace Allabex.Core.DomainControllers
{
	public static class SmartApplication
	{
		public static TApplication Create<TApplication>() where TApplication : new() => new TApplication();
	}
}
