/*
 * Declares eight touch coordinate options: screen-relative 0–3, then local 4–7.
 */
using UnityEngine;

public enum TouchCoordSys {
	SCREEN_PX,      
	SCREEN_NORMALIZED,  
	SCREEN_CM,          
	SCREEN_INCH,    
	LOCAL_PX,       
	LOCAL_NORMALIZED,   
	LOCAL_CM,           
	LOCAL_INCH,         
}
