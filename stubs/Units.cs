// Заглушка запуска и завершения модулей PABCSystem, PABCExtensions, GraphWPFBase, Controls, Graph3D: им нечего готовить и закрывать
using System;

namespace PABCSystem_implementation______
{
    public static class PABCSystem_implementation______
    {
        public static void tm()
        {
        }

        public static void tn()
        {
        }
    }
}

namespace PABCExtensions_implementation______
{
    public static class PABCExtensions_implementation______
    {
        public static void tt()
        {
        }
    }
}

namespace GraphWPFBase_implementation______
{
    public static class GraphWPFBase_implementation______
    {
        public static void tw()
        {
        }

        public static void tx()
        {
        }
    }
}

namespace Controls_implementation______
{
    public static class Controls_implementation______
    {
        public static void ua()
        {
        }

        public static void ub()
        {
        }
    }
}

namespace Graph3D_implementation______
{
    public static class Graph3D_implementation______
    {
        public static void ue()
        {
        }

        public static void ug()
        {
        }
    }
}
