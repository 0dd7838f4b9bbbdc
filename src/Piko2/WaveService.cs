using System;

namespace Piko2
{
    public static class WaveService
    {
        public static void Show(String message)
        {
            // Throws NullReferenceException after the singleton is disposed, since GetInstance
            // then returns null until CreateInstance runs again.
            ReponseCodeState.GetInstance().ShowTip(message);
        }
    }
}
