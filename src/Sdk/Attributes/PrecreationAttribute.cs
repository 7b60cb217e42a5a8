namespace Sdk.Attributes
{
	using System;

	/// <summary>
	///   Marks a class that the plug-in creates as soon as it starts.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class PrecreationAttribute : Attribute
	{
	}
}
