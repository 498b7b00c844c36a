/// <summary>
/// Specifies what happens when there's a collision in the name used to store serialised data, when attempting to serialise two groups with identical names to the same location.
/// </summary>
public enum NameCollisionBehaviour
{
    /// <summary>
    /// Throw an error when serialised data collides on the disk, for example, when attempting to write a group whose name has been previously used in an existing file.
    /// </summary>
    ThrowOnCollision = 0, 

    /// <summary>
    /// Automatically generate a unique name.
    /// </summary>
    UniquifyNameOnCollision = 1
};
