/*
 * Holds one boat's fixed stats as a serializable record, filled field by field from the
 * constructor.
 */
using UnityEngine;
using System;

[Serializable]
public class BoatCharacteristic
{
    public BoatName boatName;
    public BoatCategory boatCategory;
    public int range;
    public int topSpeed;
    public bool priceInCoins;
    public int price;
    public int cargoCapacity;
    public int length;
    public int weight;

    /// <summary>
    /// The parameters come in a different order from the fields: cargo, length and weight come
    /// before priceInCoins and price, which matches the rows in BoatCharacteristicList.
    /// </summary>
    public BoatCharacteristic(BoatName _boatName, BoatCategory _boatCategory, int _range, int _topSpeed, int _cargoCapacity, int _length, int _weight, bool _priceInCoins, int _price)
    {
        boatName = _boatName;
        boatCategory = _boatCategory;
        range = _range;
        topSpeed = _topSpeed;
        price = _price;
        cargoCapacity = _cargoCapacity;
        length = _length;
        weight = _weight;
        priceInCoins = _priceInCoins;
    }
}
