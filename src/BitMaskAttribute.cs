using System;

// Muestra un enum de flags como mascara en el inspector.
public class BitMaskAttribute : Attribute {
	public Type propType;

	public BitMaskAttribute(Type aType){
		propType = aType;
	}
}
