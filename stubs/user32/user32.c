/* Stand-in for the Windows keyboard state of user32.dll (GetAsyncKeyState), built as libuser32.so,
   which Mono loads for [DllImport("user32.dll")]. No keyboard is read: the host program (the example
   or a test) presses and releases keys with SetAsyncKeyState, and GetAsyncKeyState answers from that. */
static short key_state[256];

short GetAsyncKeyState(int vKey)
{
    return (vKey >= 0 && vKey < 256) ? key_state[vKey] : 0;
}

void SetAsyncKeyState(int vKey, int down)
{
    if (vKey >= 0 && vKey < 256)
        key_state[vKey] = down ? (short)0x8000 : 0;
}
