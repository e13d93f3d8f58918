// Stand-in for NGUI's UITexture: a widget showing a texture.
public class UITexture : UIBasicSprite
{
}
