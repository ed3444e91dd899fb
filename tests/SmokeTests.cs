using Xunit;
public class SmokeTests { [Fact] public void Starts() { var s = new Example.Session(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString())); Assert.Equal("Menu", UnityEngine.Host.SceneName); } }
