/// <summary>
/// Three facial expression values: normal, smile and frown.
/// </summary>
public enum SpriteExpression {
NORMAL,
SMILE,
FROWN
}
