/*
 * Checks each race pick-up by loading the first stage with the car on the ground and rolling, then
 * touching a pick-up and reading the car, nearby props and sounds. Race sets a forward speed so
 * the car keeps moving between steps. The car property reads the running Engine instance for every
 * check.
 */
using UnityEngine;
using Xunit;

public class PickUpTests : GameTest
{
	static Engine car => Engine.instance;

	/// A race with the car rolling on the ground, so that it does not stall.
	void Race()
	{
		Load("Main");
		Load("Game1_1");
		Play("ground on");
		car.rigidbody.velocity = new Vector3(5, 0, 0);
	}

	[Fact]
	public void TheFuelTankTopsUpToCapacityWithThePickUpSound()
	{
		Race();
		Play("run 10");
		Assert.False(Playing("pickup_item"));
		Play("touch fuelTank");
		// The expected level is one 1/fuelCapacity share below full, checked to five decimals. The
		// fuel checks elsewhere assume the same drop per step.
		Assert.Equal(1 - 1f / car.fuelCapacity, car.fuelPercentage(), 5);
		Assert.True(Playing("pickup_item"));
	}

	[Fact]
	public void N2OBoostsTheCarWithTheExcitedFace()
	{
		Race();
		Play("touch n2o");
		// The nitro lifts the speed from the 5 that Race sets to 55.
		Assert.Equal(55, car.rigidbody.velocity.x);
		Assert.Equal(5 * car.maxEngineTorque, car.fore.motorTorque);
		Assert.Equal("expressions_excited", Get<tk2dSprite>("expressions").spriteName);
	}

	[Fact]
	public void TheMagnetPullsCoinsTowardTheCarOverFrames()
	{
		Race();
		car.rigidbody.velocity = new Vector3(20, 0, 0);
		var coin = Find("goldCoin").transform;
		float d = (coin.position - car.transform.position).magnitude;
		Play("run 3");
		// Before the magnet the coin keeps its distance from the car; with it, two steps bring the
		// coin 6 units closer.
		Assert.Equal(d, (coin.position - car.transform.position).magnitude);
		Play("touch magnet", "run 2");
		Assert.Equal(d - 6, (coin.position - car.transform.position).magnitude, 3);
	}

	[Fact]
	public void TheCloakHidesTheCarAndAfterTenSecondsBombsACrateNearby()
	{
		Race();
		var crate = Find("crate").transform;
		Play("touch cloak");
		Assert.Equal(-5, car.transform.position.z);
		car.transform.position = new Vector3(300, -12.5f, -5);
		// After 480 steps the cloak still holds. By 510 it has ended, putting the car back at z 0
		// and moving the crate near x 300 to z 5, the position a bombed crate takes.
		Play("run 480");
		Assert.Equal(-5, car.transform.position.z);
		Assert.Equal(0, crate.position.z);
		Play("run 30");
		Assert.Equal(5, crate.position.z);
		Assert.Equal(0, car.transform.position.z);
	}

	[Fact]
	public void AntiGravityTurnsACratesGravityOff()
	{
		Race();
		var crate = Get<Rigidbody>("crate");
		Assert.True(crate.useGravity);
		Play("touch antiGravity");
		Assert.False(crate.useGravity);
	}

	[Fact]
	public void TheHoleMovesTheCarToItsExit()
	{
		Race();
		var exit = Get<AHole>("aHole").bHole;
		Play("touch aHole");
		Assert.Equal(exit.transform.position, car.transform.position);
		Assert.True(exit.activeSelf);
		Play("run 25");
		Assert.False(exit.activeSelf);
	}

	[Fact]
	public void OnlyTheVehicleTakesAPickUpAndItsSoundIsSilentWhenSoundIsOff()
	{
		Race();
		var crate = Find("crate");
		float fuel = car.fuelPercentage();
		// Feeding every pick-up the crate's collider shows that a body other than the vehicle
		// takes nothing. Speed, position, gravity, face and sound stay as before, and fuel drops
		// by only one step's use.
		foreach (var p in new[] { "fuelTank", "n2o", "magnet", "cloak", "antiGravity", "aHole" })
			Find(p).SendMessage("OnTriggerEnter", crate.GetComponent<Collider>());
		Play("run 1");
		Assert.Equal(new Vector3(5, 0, 0), car.rigidbody.velocity);
		Assert.Equal(new Vector3(0, -12.5f, 0), car.transform.position);
		Assert.True(crate.rigidbody.useGravity);
		Assert.Null(Find("bHole"));
		Assert.NotEqual("expressions_excited", Get<tk2dSprite>("expressions").spriteName);
		Assert.Equal(fuel - 1f / car.fuelCapacity, car.fuelPercentage(), 5);
		Assert.False(Playing("pickup_item"));

		// With sound switched off, the nitro still works but no pickup_item sound object is
		// created.
		data.saveSoundOnOff(true);
		Race();
		Play("touch n2o");
		Assert.Equal(55, car.rigidbody.velocity.x);
		Assert.Null(Find("pickup_item"));
	}

	[Fact]
	public void ARollingPropRollsOnlyWhileActive()
	{
		Race();
		var rock = new GameObject("rock");
		var body = rock.AddComponent<Rigidbody>();
		var prop = rock.AddComponent<Prop>();
		var rolling = rock.AddComponent<Rolling>();
		rolling.moveForce = 100;
		rolling.gravity = 50;
		Play("run 3");
		Assert.Equal(Vector3.zero, body.velocity);
		Assert.Equal(Vector3.zero, body.angularVelocity);
		// The rock stays still until its Prop is active, then falls and spins; once inactive
		// again, its spin slows.
		prop.activeProp = true;
		Play("run 1");
		Assert.True(body.velocity.y < 0 && body.angularVelocity.z > 0);
		prop.activeProp = false;
		var spin = body.angularVelocity.z;
		Play("run 2");
		Assert.True(body.angularVelocity.z < spin);
	}
}
