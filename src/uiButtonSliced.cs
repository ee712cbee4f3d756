// Boton del juego con sprite estirable (tk2dSlicedSprite).
public class uiButtonSliced : uiButton {
}
