// Замена модуля PABCSystem среды Pascal: случайные числа, вывод на консоль, работа со строками
using System;

namespace PABCSystem;

public static class PABCSystem
{
    public static bool IsConsoleApplication;
    public static System.Collections.Generic.Dictionary<string, object> __CONFIG__ = new System.Collections.Generic.Dictionary<string, object>();
    private static System.Random rnd = new System.Random();

    // случайное число от 0 до n - 1
    public static int Random(int n) => rnd.Next(n);

    // случайное число от a до b включительно
    public static int Random(int a, int b) => rnd.Next(a, b + 1);

    public static void Println(params object[] args) => System.Console.WriteLine(string.Join(" ", args));

    // s += t
    public static void th(ref string s, string t) => s += t;

    // строка s, за которой число n
    public static string tg(string s, int n) => s + n;
}
