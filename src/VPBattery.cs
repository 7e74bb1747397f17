/*
 * Models a vehicle battery as a pool of charge. Engine, ignition and headlight parts report drain
 * or charge through HandleEvent, which adds it to a per-update total unless that would exceed the
 * discharge limit. Update applies the total times the time step to the charge and mirrors the
 * level into the item's use count. It then notifies each reporting part of the outcome and resets
 * the total.
 */
using System.Collections.Generic;
using UnityEngine;

public class VPBattery : VehiclePart
{
	public VPBattery()
	{
		this.attached = new List<VehiclePart>();
		this.SetupCharge(0f, 0f, -1f);
	}

	public override void HandleEvent(VehiclePart.Event _event, VehiclePart _part, float _amps)
	{
		if (_part == null)
		{
			return;
		}
		if (!(_part is VPEngine) && !(_part is VPIgnition) && !(_part is VPHeadlight))
		{
			return;
		}
		this.HandleCharge(_event, _amps, _part);
	}

	private void HandleCharge(VehiclePart.Event _event, float _in, VehiclePart _inPart)
	{
		if (this.IsBroken())
		{
			return;
		}
		switch (_event)
		{
		case VehiclePart.Event.DischargeBattery:
			break;
		case VehiclePart.Event.ChargeBattery:
			// A charge event counts as negative drain, so Charge raises the level.
			_in = -_in;
			break;
		}
		// Over the limit, the requesting part gets PowerDepleted and its drain is not added; for
		// example, with a limit of 10 and a total of 8, a request of 3 is refused.
		if (this.totalDrain + _in > this.MaxDischargeInAmps)
		{
			this.vehicle.EmitEvent(_inPart, VPBattery.Event.PowerDepleted);
			return;
		}
		this.totalDrain += _in;
		this.attached.Add(_inPart);
	}

	public override void Update(float _dt)
	{
		if (this.IsBroken())
		{
			return;
		}
		// A total of exactly 0 skips Charge, so no events are sent that step.
		if (this.totalDrain == 0f)
		{
			return;
		}
		this.Charge(_dt);
	}

	public override void SetItemValue(ItemValue _itemValue)
	{
		base.SetItemValue(_itemValue);
		if (_itemValue.type == 0)
		{
			this.SetupCharge(0f, 0f, -1f);
			this.charge = 0f;
			return;
		}
		float val = AttributeBase.GetVal<AttributeBatteryMaxLoadInVolts>(_itemValue, 0f);
		float val2 = AttributeBase.GetVal<AttributeBatteryDischargeTimeInMinutes>(_itemValue, 0f);
		// Remaining fraction from wear; for example, 30 of 100 uses gives 0.7.
		float num = 1f - (float)_itemValue.UseTimes / (float)_itemValue.MaxUseTimes;
		this.SetupCharge(val, val2, num);
	}

	private void SetupCharge(float ampsMaxDischarge = 0f, float minutesMaxDischarge = 0f, float chargeState = -1f)
	{
		this.MaxDischargeInAmps = ampsMaxDischarge;
		// Charge is volts times seconds of discharge; for example, 10 minutes gives 12 * 600 =
		// 7200.
		this.MaxCharge = VPBattery.voltage * (minutesMaxDischarge * 60f);
		// A value of -1 keeps the current charge, filling it to MaxCharge only when the charge is
		// 0.
		if (chargeState == -1f)
		{
			if (this.charge == 0f)
			{
				this.charge = this.MaxCharge;
			}
		}
		else
		{
			this.charge = chargeState * this.MaxCharge;
		}
		this.oldCharge = this.charge;
	}

	private void Charge(float _dt)
	{
		this.charge -= this.totalDrain * _dt;
		if (this.charge <= 0f)
		{
			this.charge = 0f;
		}
		else if (this.charge > this.MaxCharge)
		{
			this.charge = this.MaxCharge;
		}
		if (this.itemValue.type != 0)
		{
			this.itemValue.UseTimes = (int)((1f - this.charge / this.MaxCharge) * (float)this.itemValue.MaxUseTimes);
		}
		// PowerDepleted comes first, then PowerCharged when the level rose or is full, then
		// PowerRemoved when it fell. A level that is unchanged and below full sends nothing.
		for (int i = this.attached.Count - 1; i >= 0; i--)
		{
			if (this.charge == 0f)
			{
				this.vehicle.EmitEvent(this.attached[i], VPBattery.Event.PowerDepleted);
			}
			else if (this.oldCharge < this.charge || this.charge == this.MaxCharge)
			{
				this.vehicle.EmitEvent(this.attached[i], VPBattery.Event.PowerCharged);
			}
			else if (this.oldCharge > this.charge)
			{
				this.vehicle.EmitEvent(this.attached[i], VPBattery.Event.PowerRemoved);
			}
		}
		this.oldCharge = this.charge;
		this.attached.Clear();
		this.totalDrain = 0f;
	}

	public float GetBatteryLevel()
	{
		if (this.MaxCharge == 0f)
		{
			return 0f;
		}
		return this.charge / this.MaxCharge;
	}

	public void SetBatteryLevel(float _amount)
	{
		this.charge = this.MaxCharge * _amount;
	}

	private const int MaxChargeFactorPer500RadTime = 60;

	private const float voltage = 12f;

	private float MaxDischargeInAmps;

	private float MaxCharge;

	private float charge;

	private float oldCharge;

	private bool hasCharged;

	private List<VehiclePart> attached;

	private float totalDrain;

	private MicroStopwatch m_Stopwatch;

	public enum Event
	{
		PowerRemoved,
		PowerAdded,
		PowerDepleted,
		PowerCharged
	}
}
