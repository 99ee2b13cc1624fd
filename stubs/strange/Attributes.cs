// Stand-in for StrangeIoC's [Inject] and [PostConstruct] attributes (global namespace, as src uses them).
using System;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class Inject : Attribute
{
}

[AttributeUsage(AttributeTargets.Method)]
public class PostConstruct : Attribute
{
}
