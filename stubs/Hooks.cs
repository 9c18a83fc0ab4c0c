// Stand-in for the game's generated hook events. Adding a hook wraps the ones added before it, so a
// call runs the newest hook first and hands each the next as orig; the innermost orig is the
// stand-in's own plain body.
using System;

namespace On
{
    public static class RainWorld
    {
        public delegate void orig_OnModsInit(global::RainWorld self);
        public delegate void hook_OnModsInit(orig_OnModsInit orig, global::RainWorld self);

        internal static orig_OnModsInit OnModsInitChain = self => { };

        public static event hook_OnModsInit OnModsInit
        {
            add
            {
                orig_OnModsInit next = OnModsInitChain;
                OnModsInitChain = self => value(next, self);
            }
            remove
            {
                throw new NotSupportedException();
            }
        }
    }

    public static class Player
    {
        public delegate void orig_ctor(global::Player self, AbstractCreature abstractCreature, World world);
        public delegate void hook_ctor(orig_ctor orig, global::Player self, AbstractCreature abstractCreature, World world);
        public delegate void orig_Update(global::Player self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::Player self, bool eu);

        internal static orig_ctor CtorChain = (self, abstractCreature, world) => self.Init(abstractCreature);
        internal static orig_Update UpdateChain = (self, eu) => { };

        public static event hook_ctor ctor
        {
            add
            {
                orig_ctor next = CtorChain;
                CtorChain = (self, abstractCreature, world) => value(next, self, abstractCreature, world);
            }
            remove
            {
                throw new NotSupportedException();
            }
        }

        public static event hook_Update Update
        {
            add
            {
                orig_Update next = UpdateChain;
                UpdateChain = (self, eu) => value(next, self, eu);
            }
            remove
            {
                throw new NotSupportedException();
            }
        }
    }
}
