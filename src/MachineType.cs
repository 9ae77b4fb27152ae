/// <summary>
/// Kinds of machine; each machine group in the scene gets one of each.
/// </summary>
public enum MachineType
{
    DoubleArm,
    Lifter
}
