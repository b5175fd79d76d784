/*
 * Runs the example program's top-level code on typed command scripts and checks its output line by
 * line. Commands joined by '|' become console input, and each '|'-separated fragment must appear
 * in the matching output line, so an empty fragment checks nothing.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Theory]
    [InlineData("left 50|left 150|right 1|wait 1100", "vx=-5.00 vy=0.00 Accelerating|vx=-20.00|vx=-19.86 vy=0.00 Braking|vx=0.00 vy=0.00 Still")]
    [InlineData("wait 1|jump|wait 60|jump|wait 100", "|vy=9.80||vy=-2.16|y=0.00 vx=0.00 vy=0.00")]
    [InlineData("left 200|boost -3 0|wait 60|wait 60", "|vx=-20.40 vy=0.00 Boosting|vx=-40.00 vy=0.00 Boosting|Decay")]
    [InlineData("right 300", "x=50.00 y=0.00 vx=0.10")]
    [InlineData("right 50|wait 1000", "x=2.45 y=0.00 vx=5.00 vy=0.00 Accelerating camera=1.34,|x=15.00 y=0.00 vx=0.00 vy=0.00 Still camera=15.00,-0.00,-10.00")]
    public void PlaysEachJob(string typed, string expected){
        // The scene list is static, so objects left by an earlier case would otherwise get frames
        // too.
        GameObject.scene.Clear();
        Console.SetIn(new StringReader(typed.Replace('|', '\n')));
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        typeof(follow).Assembly.EntryPoint.Invoke(null, new object[]{ new string[0] });
        string[] lines = output.ToString().Split('\n');
        string[] texts = expected.Split('|');
        for(int i = 0; i < texts.Length; i++){
            Assert.Contains(texts[i], lines[i]);
        }
    }
}
