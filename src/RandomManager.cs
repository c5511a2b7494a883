/*
 * Serves random ints and floats from one System.Random with the fixed seed int.MaxValue, so each
 * new instance repeats the same sequence.
 */
using QFramework;
using System;

/// <summary>
/// 随机数管理
/// </summary>
public class RandomManager : Singleton<RandomManager> {
    //随机数对象
    private System.Random rd = new System.Random (int.MaxValue);

    private RandomManager () {
    }

    public int NextInt (int n) {
        return rd.Next (n);
    }

	public float NextFloat (float n) {
        return (float)(rd.NextDouble() * n);
    }

    public override void Dispose ()
	{
        mInstance = null;
    }
}
