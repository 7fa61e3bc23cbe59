using Xunit;
public class Smoke { [Fact] public void Loads() { Program.Load(); Assert.Contains("Solo (tap)", Program.Screen()); } }
