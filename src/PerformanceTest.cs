/*
 * Measures float functions by calling each one ten million times, passing the loop index, and logs
 * the wall-clock time taken under each method's name.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;

public class PerformanceTest
{
    public delegate float Fun(float value);

    public static void test( Fun[] funs)
    {
        foreach( Fun fun in funs )
        {
            TimeSpan time = compute(fun);
            Debug.Log("performaceTest:" + fun.Method.Name + " fun: " + time);
        }
    }

     static TimeSpan compute( Fun fun)
    {
        // DateTime.Now has coarse resolution, so only long runs like this give meaningful
        // differences.
        DateTime time0 =  DateTime.Now;
        for ( long i = 0;i < 10000000;i ++)
        {
            fun(i);
        }
        DateTime time1 = DateTime.Now;
        return time1 - time0;
    }


    /// <summary>
    /// Returns its input unchanged.
    /// </summary>
    public static float mutl(float value)
    {
        return value;
    }
}
