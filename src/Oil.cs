using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Oil : MonoBehaviour {

    // your best friend. used to modify stiffness for sideways friction.
    public WheelCollider[] wheelColliders;
    // vehicle's default wheel slips.
    float[] defaultSlips;
    // vehicle's default wheel friction curves.
    WheelFrictionCurve[] frictionCurves;
    RCCSkidmarks skidmarks;
    // slip routines running; the first saves defaults, the last restores.
    int slips;
    // slip parameters.
    public float targetSlip = .25f;
    void Start() {



    }

    // when vehicle is touch with 'Vehicle' layer.
    void OnTriggerEnter(Collider col) {
        if (col.gameObject.layer != LayerMask.NameToLayer("Vehicle"))
            return;

        // start slip routine.
        StartCoroutine("Slip");

    }

    IEnumerator Slip() {
        // find all wheel colliders of vehicle.
        // here we find it by 'Player' tag, but there are many other ways. need a vehicle reference, and you can find its all childs.

        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // Only the object tagged "Player" is affected, whichever vehicle entered the trigger; if
        // none is tagged, player is null and this throws.
        wheelColliders = player.GetComponentsInChildren<WheelCollider>();

        // determine arrays.
        bool first = slips++ == 0;
        if (first)
            defaultSlips = new float[wheelColliders.Length];
        frictionCurves = new WheelFrictionCurve[wheelColliders.Length];


        // Acceleration mode ignores mass, so the spin is the same for every car; applied once, not
        // per frame.
        player.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.up * 100000f, ForceMode.Acceleration);

        // assign default slips and wheel friction curves.
        for (int i = 0; i < wheelColliders.Length; i++) {
            // The stiffness is saved before it is overwritten, so the restore below can put it
            // back.
            if (first)
                defaultSlips[i] = wheelColliders[i].sidewaysFriction.stiffness;
            frictionCurves[i] = wheelColliders[i].sidewaysFriction;
            // The curve is a struct copy, so it has to be assigned back to sidewaysFriction to
            // take effect.
            frictionCurves[i].stiffness = targetSlip;
            wheelColliders[i].sidewaysFriction = frictionCurves[i];
            // Every wheel must carry RCCWheelSkidmarks, or this throws partway and leaves earlier
            // wheels slippery.
            wheelColliders[i].GetComponent<RCCWheelSkidmarks>().oilMarks = true;
        }

        // wait for 2 seconds.
        yield return new WaitForSeconds(2f);
        if (--slips > 0)
            yield break;

        // assign default slips and wheel friction curves.
        for (int i = 0; i < wheelColliders.Length; i++) {
            frictionCurves[i].stiffness = defaultSlips[i];
            wheelColliders[i].sidewaysFriction = frictionCurves[i];
            wheelColliders[i].GetComponent<RCCWheelSkidmarks>().oilMarks = false;
        }

    }

}
