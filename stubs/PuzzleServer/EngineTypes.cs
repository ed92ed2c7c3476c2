// Stand-in for the engine and game types that src/DataContracts.cs names (Transform, Vector3,
// PuzzleRecorder's enums), only so that the linked file compiles here; the server never uses them.
namespace UnityEngine { public class Transform { } public struct Vector3 { } }
public static class PuzzleRecorder { public enum PuzzleRotation { } public enum Powerups { } }
