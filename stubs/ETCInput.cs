// Replaces ETCInput of Easy Touch Controls: the on-screen joystick's axes, handed on to the engine
// stand-in's Input axes, which the start or a test sets.
public static class ETCInput
{
    public static float GetAxis(string axisName) => UnityEngine.Input.GetAxis(axisName);
}
