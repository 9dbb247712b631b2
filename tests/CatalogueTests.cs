/*
 * Checks the static boat catalogue: each category's boats in the listed order, its capacity limits
 * and one boat's capacity, noting that the container list holds no Container_Ship_1.
 */
using Xunit;

public class CatalogueTests
{
    [Fact]
    public void BoatsComeInAscendingCapacityWithTheirCategorysLimits()
    {
        Assert.Equal(new[] { BoatName.Tanker_Ship_0, BoatName.Tanker_Ship_1, BoatName.Tanker_Ship_2, BoatName.Tanker_Ship_3, BoatName.Tanker_Ship_4 },
            BoatCharacteristicList.GetBoats(BoatCategory.Tanker));
        Assert.Equal(new[] { BoatName.Container_Ship_0, BoatName.Container_Ship_2, BoatName.Container_Ship_3, BoatName.Container_Ship_4, BoatName.Container_Ship_5 },
            BoatCharacteristicList.GetBoats(BoatCategory.Container));
        Assert.Equal(1800, BoatCharacteristicList.GetMinCapacity(BoatCategory.Container));
        Assert.Equal(18300, BoatCharacteristicList.GetMaxCapacity(BoatCategory.Container));
        Assert.Equal(40000, BoatCharacteristicList.GetBoatCapacity(BoatName.Tanker_Ship_1));
    }
}
