/*
 * Declares a class with only an empty parameterless constructor.
 */
using UnityEngine;

class DataTransfer {

	public DataTransfer()
	{}

}
