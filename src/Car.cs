/*
 * Drives a 2D physics car from the Direction input and publishes its state through static CarInfo
 * fields. Start is a coroutine that gathers the wheel joints, particle systems and materials, and
 * fills CarSettings for the current vehicle. It then applies suspension, tire friction and
 * power-grip state, and frees the body and sets isInitialized two frames later. FixedUpdate does
 * nothing until that flag is set and the game is running. With a wheel off the ground it spins the
 * body through torque; otherwise it pushes the body forward and sets motor speeds on local motor
 * copies, which are written back to the joints at the end of the step.
 */
using FreakData;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Car : MonoBehaviour
{
    /// <summary>
    /// Filled on first read of instance by a scene search; it stays null until a Car exists.
    /// </summary>
    private static Car _instance;

    public Transform centerOfMass;
    /// <summary>
    /// Drive input: positive drives forward, negative reverses or brakes, zero coasts. FixedUpdate
    /// rescales or zeroes this field while a wheel is in the air, and the change persists into
    /// later steps.
    /// </summary>
    public float Direction;

    public int DamageStage;

    private bool _isFarting;
    private bool isInitialized;
    /// <summary>
    /// Acceleration ramp used as the motor speed factor. It rises by deltaTime each step up to 1
    /// and jumps straight to 1 when airborne. It returns to 0 when the direction flips or when the
    /// car coasts below 6 units of horizontal speed.
    /// </summary>
    private float frontAccelerator;

    private float speedMultiplier;
    private float spinMultiplier;
    private float suspensionMultiplier;
    private float tireMultiplier;
    private bool coasting;
    private bool isBraking;

    private Rigidbody2D myRigidBody2D;
    private Rigidbody2D tireRigidBody2D;
    private WheelJoint2D[] wheelJoints;
    private JointSuspension2D frontSuspension;
    private JointSuspension2D rearSuspension;
    /// <summary>
    /// JointMotor2D is a struct, so these are copies; changing them has no effect until they are
    /// assigned back to wheelJoints in FixedUpdate.
    /// </summary>
    private JointMotor2D motorBack;
    private JointMotor2D motorFront;
    private JointMotor2D motorMiddle;
    private PhysicsMaterial2D gripTire;
    private PhysicsMaterial2D tire;
    private PhysicsMaterial2D sharedBodyMaterial;
    private ParticleSystem gravelParticle;
    private ParticleSystem brakeGravelParticle;
    private ParticleSystem boomParticle;
    private ParticleSystem fartParticle;
    /// <summary>
    /// Compared with exactly 1 and -1 to detect a direction flip, so a Direction value scaled in
    /// the air does not count as a flip.
    /// </summary>
    private float lastDirection;
    private CarSettings carSettings;

    /// <summary>
    /// Lazily looks up the Car in the scene and caches it in _instance.
    /// </summary>
    public static Car instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Car>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Setting true restarts a five-second timer that ends in FartDisabler; cancelling the pending
    /// call first means each new activation extends the effect instead of being cut short. Setting
    /// false only clears the flag and does not stop the particle.
    /// </summary>
    public bool IsFarting
    {
        get
        {
            return _isFarting;
        }
        set
        {
            _isFarting = value;

            if (value == true)
            {
                CancelInvoke("FartDisabler");                
                fartParticle.Play();
                Invoke("FartDisabler", 5f);
            }
        }
    }

    /// <summary>
    /// Returns null and logs a warning when the child is missing, so the optional parts found with
    /// it (spring particle, spring meter, balloon) are null-checked before use.
    /// </summary>
    private GameObject GetChild(string path)
    {
        Transform t = transform.FindChild(path);
        if (t != null)
            return t.gameObject;
        Debug.LogWarning("Missing object " + path);
        return null;
    }


    /// <summary>
    /// Per-vehicle tuning values, filled in place through the ref parameter of GetSettings in
    /// Start.
    /// </summary>
    public struct CarSettings
    {
        public float maxTorque;
        public float maxSpeed;
        public float maxSpin;
        public float torque;
        public float speedMultiplier;
        public float spinMultiplier;
        public float suspensionFrequency;
        public float suspensionDamp;
        public Vector2 centerOfMass;
        public Enums.CarType carType;
        public float tire;
        public float stabilizer;
        public float bodyGrip;
        public float bodyBounciness;

    }

    void OnEnable()
    {
    }

    /// <summary>
    /// Runs as a coroutine so the body can be released and isInitialized set on later frames.
    /// </summary>
    IEnumerator Start()
    {
        wheelJoints = gameObject.GetComponents<WheelJoint2D>();
        // Joint order matters from here on: index 0 is treated as the front wheel, 1 as the rear,
        // and 2, when present, as the middle wheel.
        motorFront = wheelJoints[0].motor;
        motorBack = wheelJoints[1].motor;
        if (wheelJoints.Length > 2)
        {
            motorMiddle = wheelJoints[2].motor;
        }
        myRigidBody2D = GetComponent<Rigidbody2D>();
        tireRigidBody2D = transform.parent.FindChild("Rear Tire").GetComponent<Rigidbody2D>();
        gravelParticle = transform.FindChild("Particles/Gravel").GetComponent<ParticleSystem>();
        brakeGravelParticle = transform.FindChild("Particles/Brake Gravel").GetComponent<ParticleSystem>();
        boomParticle = transform.FindChild("Particles/Boom").GetComponent<ParticleSystem>();
        boomParticle.gameObject.SetActive(false);
        SpringParticle = GetChild("Particles/spring_effect");
        GameObject springMeterObj = GetChild("Car Parts/SpringMeter");
        if (springMeterObj != null)
        {
            springMeter = springMeterObj.GetComponent<SpringMeter>();
        }
        if (springMeter != null)
        {
            springMeter.Fill();
        }
        CheckSpringItem();
        fartParticle = transform.FindChild("Particles/Boost").GetComponent<ParticleSystem>();

        // This is the shared material of the front tire collider, so friction written to it
        // reaches every collider that shares the material.
        tire = GameObject.FindGameObjectWithTag("front_tire").collider2D.sharedMaterial;
        
        carSettings = new CarSettings();

        GameInfo.CurrentVehicle.CarSettings.GetSettings(ref carSettings, GameInfo.CurrentVehicle);
        CarInfo.MaxRPM = carSettings.maxTorque;
        CarInfo.MaxSpeed = carSettings.maxSpeed;

        // Suspension is a struct as well, so the edited copies only take effect when assigned back
        // to the joints below.
        frontSuspension = wheelJoints[0].suspension;
        rearSuspension = wheelJoints[1].suspension;
        frontSuspension.frequency = carSettings.suspensionFrequency; //SUSPENSION
        rearSuspension.frequency = carSettings.suspensionFrequency; //SUSPENSION
        frontSuspension.dampingRatio = carSettings.suspensionDamp; //DAMP
        rearSuspension.dampingRatio = carSettings.suspensionDamp; //DAMP
        wheelJoints[0].suspension = frontSuspension;
        wheelJoints[1].suspension = rearSuspension;

        tire.friction = carSettings.tire; //TIRE

        // Each start uses up one grip charge when any remain. For example, GripCount 2 becomes 1
        // and PowerGripEnabled turns true.
        if (GameInfo.GripCount > 0)
        {
            GameInfo.GripCount--;
            GameInfo.PowerGripEnabled = true;
        }
        else
        {
            GameInfo.PowerGripEnabled = false;
            // The Sixth vehicle has no grip sprites to toggle. The Third keeps its middle tire
            // under Body, while the Fourth has front, rear and a separate middle tire.
            if (GameInfo.CurrentVehicle.GetID() != Enums.Vehicle.Sixth)
            {
                if (GameInfo.CurrentVehicle.GetID() == Enums.Vehicle.Third)
                {
                    transform.parent.FindChild("Body/Middle Tire/Power Grip Sprite").gameObject.SetActive(false);
                }
                else
                {
                    transform.parent.FindChild("Front Tire/Power Grip Sprite").gameObject.SetActive(false);
                    transform.parent.FindChild("Rear Tire/Power Grip Sprite").gameObject.SetActive(false);
                }
                if (GameInfo.CurrentVehicle.GetID() == Enums.Vehicle.Fourth)
                {   
                    transform.parent.FindChild("Middle Tire/Power Grip Sprite").gameObject.SetActive(false);
                }
            }
        }


        if (GameInfo.PowerGripEnabled)
        {
            if (GameInfo.CurrentVehicle.GetID() != Enums.Vehicle.Sixth)
            {
                if (GameInfo.CurrentVehicle.GetID() == Enums.Vehicle.Third)
                {
                    transform.parent.FindChild("Body/Middle Tire/Power Grip Sprite").gameObject.SetActive(true);
                }
                else
                {
                    transform.parent.FindChild("Front Tire/Power Grip Sprite").gameObject.SetActive(true);
                    transform.parent.FindChild("Rear Tire/Power Grip Sprite").gameObject.SetActive(true);
                }
                if (GameInfo.CurrentVehicle.GetID() == Enums.Vehicle.Fourth)
                {
                    transform.parent.FindChild("Middle Tire/Power Grip Sprite").gameObject.SetActive(true);
                }
            }

            // The grip multiplies the configured friction; for example, tire 0.5 becomes 1.85.
            tire.friction *= 3.7f;
        }


        GameObject.FindGameObjectWithTag("rear_tire").collider2D.enabled = false;
        GameObject.FindGameObjectWithTag("rear_tire").collider2D.enabled = true;

        GameObject.FindGameObjectWithTag("front_tire").collider2D.enabled = false;
        GameObject.FindGameObjectWithTag("front_tire").collider2D.enabled = true;

        if (GameInfo.GripCount <= 0)
        {
            GameInfo.PowerGripEnabled = false;
        }

        centerOfMass.transform.localPosition = carSettings.centerOfMass;
        // The body colliders' shared material takes its friction and bounciness from the settings.
        transform.FindChild("Body Colliders").collider2D.sharedMaterial.friction = carSettings.bodyGrip;

        transform.FindChild("Body Colliders").collider2D.sharedMaterial.bounciness = carSettings.bodyBounciness;
        rigidbody2D.centerOfMass = centerOfMass.transform.localPosition;

        BallonGameObject = GetChild("Ballon");

        // The body stays kinematic for one frame, and FixedUpdate stays inactive for one more
        // frame after it becomes dynamic.
        yield return null;
        rigidbody2D.isKinematic = false;
        yield return null;
        isInitialized = true;
    }

    private void CheckSpringItem()
    {
        if (springMeter != null)
        {
            // The meter is shown only while GameInfo.SpringCount is positive.
            springMeter.gameObject.SetActive(GameInfo.SpringCount > 0);
        }
    }

    private GameObject BallonGameObject = null;
    private GameObject SpringParticle;
    private SpringMeter springMeter;

    private void FixedUpdate()
    {
        if (isInitialized)
        {
            // Reapplied every step because the airborne branch below moves the centre-of-mass
            // marker to the origin.
            rigidbody2D.centerOfMass = centerOfMass.transform.localPosition;

            // RPM is read from the rear tire's angular velocity, not from the body.
            CarInfo.RPM = tireRigidBody2D.angularVelocity;
            CarInfo.Speed = myRigidBody2D.velocity.magnitude;

            if (!GameManager.IsPaused && !GameManager.IsDead && GameManager.IsRunning)
            {
                if (Direction != 0)
                {
                    // Airborne handling applies when either wheel is off the ground, even while
                    // the body itself is not flagged as airborne.
                    if (CarInfo.isRearAir || CarInfo.isFrontAir)
                    {
                        // Caps spin while fully airborne. Above 250 in the direction already being
                        // driven, the input is zeroed, so the torque applied below becomes zero.
                        if (CarInfo.isAir && myRigidBody2D.angularVelocity > 250f && Direction == 1)
                        {
                            Direction = 0;
                        }
                        else if (CarInfo.isAir && myRigidBody2D.angularVelocity < -250f && Direction == -1)
                        {
                            Direction = 0;
                        }

                        else if ((CarInfo.isAir && myRigidBody2D.angularVelocity > 10 && Direction == -1) || (CarInfo.isAir && myRigidBody2D.angularVelocity < -10 && Direction == 1))
                        {
                            // Counter-spin torque when the input opposes the current rotation. The
                            // Lerp clamps the ratio to 0..1, and it is then cubed. For example,
                            // spinMultiplier 5 and maxSpin 10 give 0.125, so an angular velocity
                            // of 100 yields a torque of -125.
                            myRigidBody2D.AddTorque(-myRigidBody2D.angularVelocity * 10 * Mathf.Pow(Mathf.Lerp(0, 1, carSettings.spinMultiplier / carSettings.maxSpin), 3));
                        }
                        else
                        {
                            // Only one wheel is off the ground here. Above 3 units of horizontal
                            // speed the input is damped by 0.55 on each step, so 1 becomes 0.3025
                            // after two steps. Otherwise the input is boosted by 1.7, or by 1.6
                            // together with an upward impulse of half the speed.
                            if (!CarInfo.isAir && Mathf.Abs(myRigidBody2D.velocity.x) > 3)
                            {
                                Direction *= 0.55f;
                            }
                            else
                            if (!CarInfo.isAir && CarInfo.isRearAir && CarInfo.isFrontAir && Mathf.Abs(myRigidBody2D.velocity.magnitude) < 3)
                            {
                                Direction *= 1.7f;
                            }
                            else
                            if ((!CarInfo.isAir && !CarInfo.isRearAir) || (!CarInfo.isAir && !CarInfo.isFrontAir))
                            {
                                myRigidBody2D.AddForce(Vector2.up * myRigidBody2D.velocity.magnitude / 2f, ForceMode2D.Impulse);

                                Direction *= 1.6f;
                            }
                        }

                        // Spin torque grows with spinMultiplier times pi; for example, 4 with
                        // Direction 1 gives about 12.57.
                        myRigidBody2D.AddTorque((carSettings.spinMultiplier * Mathf.PI) * Direction, ForceMode2D.Force);

                        // While airborne the centre of mass sits at the body origin; the ground
                        // branch restores the configured offset.
                        centerOfMass.transform.localPosition = Vector2.zero;
                        myRigidBody2D.centerOfMass = centerOfMass.transform.localPosition;
                    }
                    else
                    {
                        centerOfMass.transform.localPosition = carSettings.centerOfMass;
                        myRigidBody2D.centerOfMass = centerOfMass.transform.localPosition;

                        // Lerp clamps its last argument to 0..1, so the force fades linearly to
                        // zero as speed reaches speedMultiplier. For example, speedMultiplier 20
                        // and tire 0.5 give a base of 70, which becomes 35 at speed 10 and 0 at
                        // speed 25.
                        float driveForce = Mathf.Lerp((carSettings.speedMultiplier  + (carSettings.tire / 0.01f)), 0, Mathf.Abs(myRigidBody2D.velocity.magnitude / carSettings.speedMultiplier));
                        // The push points 5 degrees clockwise from the body's facing.
                        Vector3 driveDirection = Quaternion.AngleAxis(transform.eulerAngles.z - 5, Vector3.forward) * Vector3.right;

                        myRigidBody2D.AddForce(driveDirection * Direction * driveForce);
                        
                        // Stabilising torque in proportion to horizontal velocity; for example,
                        // stabilizer 2 at vx 10 gives about 0.785.
                        rigidbody2D.AddTorque(carSettings.stabilizer * Mathf.PI * myRigidBody2D.velocity.x * 0.0125f, ForceMode2D.Force);
                    }
                }


                if (IsFarting)
                {
                    // The extra forward force shrinks as speed grows, reaches zero at 145, and
                    // turns backward above that speed.
                    myRigidBody2D.AddForce(transform.right * (145f -  myRigidBody2D.velocity.magnitude));
                }


                if (Direction > 0f)
                {
                    coasting = false;
                    isBraking = false;
                    // Holding forward while moving backward faster than 20 stops every motor and
                    // counts as braking while the rear wheel is grounded.
                    if (myRigidBody2D.velocity.x <= -20f)
                    {
                        motorBack.motorSpeed = 0;
                        motorFront.motorSpeed = 0;
                        motorMiddle.motorSpeed = 0;

                        if (!CarInfo.isRearAir)
                        {
                            isBraking = true;
                        }
                        else
                        {
                            isBraking = false;
                        }

                    }
                    else
                    {
                        if (lastDirection == -1f)
                        {
                            frontAccelerator = 0;
                        }


                        frontAccelerator += Time.deltaTime;
                        // Being airborne skips the ramp so the wheels spin at full speed at once.
                        if (frontAccelerator > 1f || CarInfo.isAir)
                        {
                            frontAccelerator = 1f;
                        }

                        if (IsFarting)
                        {
                            // After the clamp this gives 1.4 in steady state: 1.4 plus deltaTime
                            // clamps back to 1, then becomes 1.4 again.
                            frontAccelerator *= 1.4f;
                        }

                        // The settings' torque is used as the motor's target speed. Rear-wheel
                        // drive turns the front joint's motor off, and six-wheel drive also drives
                        // the middle motor.
                        switch (carSettings.carType)
                        {
                            case Enums.CarType.RearWheelDrive:
                                motorBack.motorSpeed = (carSettings.torque) * frontAccelerator;
                                wheelJoints[0].useMotor = false;
                                break;
                            case Enums.CarType.FourWheelDrive:
                                motorBack.motorSpeed = (carSettings.torque) * frontAccelerator;
                                motorFront.motorSpeed = (carSettings.torque) * frontAccelerator;
                                break;
                            case Enums.CarType.SixWheelDrive:
                                motorBack.motorSpeed = (carSettings.torque) * frontAccelerator;
                                motorFront.motorSpeed = (carSettings.torque) * frontAccelerator;
                                motorMiddle.motorSpeed = (carSettings.torque) * frontAccelerator;
                                break;
                        }

                        // Gravel and the screech flag appear only while the rear wheel is grounded
                        // and horizontal speed is below 30.
                        if (!CarInfo.isRearAir && myRigidBody2D.velocity.x < 30f)
                        {
                            gravelParticle.Play();
                            CarInfo.isScreeching = true;
                        }
                        else
                        {
                            CarInfo.isScreeching = false;
                        }

                        // Only updated while accelerating, so a braking step leaves the previous
                        // direction in place.
                        lastDirection = Direction;
                    }
                }
                else if (Direction < 0f)
                {
                    coasting = false;
                    isBraking = false;
                    // Mirror of the forward case: reversing while moving forward at 20 or more
                    // brakes, with gravel from the front wheel.
                    if (myRigidBody2D.velocity.x >= 20f)
                    {
                        CarInfo.isScreeching = false;

                        motorBack.motorSpeed = 0;
                        motorFront.motorSpeed = 0;
                        motorMiddle.motorSpeed = 0;


                        if (!CarInfo.isFrontAir)
                        {
                            brakeGravelParticle.Play();
                            isBraking = true;
                        }
                        else
                        {
                            isBraking = false;
                        }
                    }
                    else
                    {
                        if (lastDirection == 1f)
                        {
                            frontAccelerator = 0;
                        }

                        frontAccelerator += Time.deltaTime;
                        if (frontAccelerator > 1f || CarInfo.isAir)
                        {
                            frontAccelerator = 1f;
                        }


                        switch (carSettings.carType)
                        {
                            case Enums.CarType.RearWheelDrive:
                                // Negative motor speed turns the wheels in reverse, with the same
                                // ramp as forward.
                                motorBack.motorSpeed = (carSettings.torque) * -frontAccelerator;
                                wheelJoints[0].useMotor = false;
                                break;
                            case Enums.CarType.FourWheelDrive:
                                motorBack.motorSpeed = (carSettings.torque) * -frontAccelerator;
                                motorFront.motorSpeed = (carSettings.torque) * -frontAccelerator;
                                break;
                            case Enums.CarType.SixWheelDrive:
                                motorBack.motorSpeed = (carSettings.torque) * -frontAccelerator;
                                motorFront.motorSpeed = (carSettings.torque) * -frontAccelerator;
                                motorMiddle.motorSpeed = (carSettings.torque) * -frontAccelerator;
                                break;
                        }

                        if (!CarInfo.isFrontAir && myRigidBody2D.velocity.x > -20f)
                        {
                            CarInfo.isScreeching = true;
                        }
                        else
                        {
                            CarInfo.isScreeching = false;
                        }

                        lastDirection = Direction;
                    }
                }
                else
                {
                    CarInfo.isScreeching = false;
                    coasting = true;
                    isBraking = false;
                    // With no input the ramp only resets at low horizontal speed, so releasing and
                    // pressing again while fast keeps full acceleration.
                    if (Mathf.Abs(myRigidBody2D.velocity.x) <= 6f)
                    {
                        frontAccelerator = 0;
                    }
                }

                CarInfo.isBraking = isBraking;
                // Here coasting is false when there is input; the edited motor copies are written
                // back to their joints.
                if (!coasting)
                {
                    // For rear-wheel drive the front joint's motor is on only while braking, and
                    // only the rear motor copy is written back. Four- and six-wheel drive write
                    // back every motor they drive.
                    switch (carSettings.carType)
                    {
                        case Enums.CarType.RearWheelDrive:
                            if (isBraking == false)
                            {
                                wheelJoints[0].useMotor = false;
                            }
                            else
                            {
                                wheelJoints[0].useMotor = true;
                            }
                            wheelJoints[1].motor = motorBack;
                            break;
                        case Enums.CarType.FourWheelDrive:
                            wheelJoints[0].motor = motorFront;
                            wheelJoints[1].motor = motorBack;
                            break;
                        case Enums.CarType.SixWheelDrive:
                            wheelJoints[0].motor = motorFront;
                            wheelJoints[1].motor = motorBack;
                            wheelJoints[2].motor = motorMiddle;
                            break;
                    }
                }
                else
                {
                    // Coasting switches every joint motor off and clears the screech flag again.
                    for (int i = 0; i < wheelJoints.Length; i++)
                    {
                        wheelJoints[i].useMotor = false;
                    }
                    CarInfo.isScreeching = false;
                }

            }
        }
    }

    /// <summary>
    /// Switches every joint motor off; with slowPlayer the body also gets a linear drag of 5.
    /// </summary>
    public void DisableMotors(bool slowPlayer = false)
    {
        foreach (WheelJoint2D w in wheelJoints)
        {
            w.useMotor = false;
        }

        if (slowPlayer)
        {
            myRigidBody2D.drag = 5;
        }
    }

    /// <summary>
    /// Colliders and the player's MeshPenetration components are turned off first, so the car falls
    /// freely. The boom particle is moved under the Car Container so it stays at the explosion
    /// point, and the camera follows it.
    /// </summary>
    public void Explode()
    {
        DisableColliders();

        MeshPenetration[] mps = GameObject.FindObjectsOfType<MeshPenetration>();

        foreach (MeshPenetration mp in mps)
        {
            if (mp.transform.root.FindChild("Body").CompareTag("Player"))
            {
                mp.enabled = false;
            }
        }

        boomParticle.transform.position = GameObject.FindObjectOfType<Car>().transform.position;
        boomParticle.transform.parent = GameObject.FindGameObjectWithTag("Car Container").transform;
        boomParticle.gameObject.SetActive(true);

        GameSoundManager.instance.PlayExplode(true);
        SmoothCamera2D.instance.SetTarget(boomParticle.transform);

        GameObject.Find("Silhouette").GetComponent<Silhouette>().enabled = true;

        // An impulse of 150 times the mass changes the upward velocity by 150 whatever the mass.
        myRigidBody2D.AddForce(Vector2.up * (150f * transform.rigidbody2D.mass), ForceMode2D.Impulse);
        myRigidBody2D.AddTorque(1000f, ForceMode2D.Impulse);
        // After one second the body becomes kinematic and stops moving.
        Invoke("DestroyPlayer", 1f);
    }

    /// <summary>
    /// Empties the spring meter and hides it if SpringCount is no longer positive; the count itself
    /// is not changed here. The impulse is BounceForce × 1.3 and is not scaled by mass.
    /// </summary>
    public void DoJump()
    {
        if (springMeter != null)
        {
            springMeter.Empty();
        }
        CheckSpringItem();
        myRigidBody2D.AddForce(Vector2.up * GameInfo.CurrentVehicle.BounceForce * 1.3f, ForceMode2D.Impulse);
        if (SpringParticle != null)
        {
            // A clone of the spring effect plays at the original's position and is destroyed after
            // one second.
            GameObject particle = Instantiate(SpringParticle.gameObject) as GameObject;
            particle.transform.position = SpringParticle.transform.position;
            particle.GetComponent<ParticleSystem>().Play();
            Destroy(particle, 1);
        }
    }

    internal void UseBallon()
    {
        // The balloon works only while falling or level, when it is available, and after at least
        // 0.7 s of airtime.
        if (myRigidBody2D.velocity.y > 0 || !CarInfo.CanUseBallon || CarInfo.airTime < 0.70f)
            return;

        // Saves the current gravity in CarInfo so WithoutBallon can restore it; for example, 1
        // becomes 0.2 while the balloon is up.
        CarInfo.gravityScale = myRigidBody2D.gravityScale;
        myRigidBody2D.gravityScale = CarInfo.gravityScale / 5;

        if (BallonGameObject != null)
        {
            BallonGameObject.SetActive(true);
        }
        CarInfo.CanUseBallon = false;
        Invoke("WithoutBallon", 2);
    }

    internal void WithoutBallon()
    {
        // Cancelling first keeps an early call from leaving a second pending restore; the
        // rigidbody is fetched here in case Start has not run yet.
        CancelInvoke("WithoutBallon");
        if (myRigidBody2D == null)
            myRigidBody2D = this.rigidbody2D;
        myRigidBody2D.gravityScale = CarInfo.gravityScale;

        if (BallonGameObject != null)
        {
            BallonGameObject.SetActive(false);
        }
    }

    private void OnBecameInvisible()
    {
        // Once the car leaves the view after death, it is frozen one second later.
        if (GameManager.IsDead)
        {
            Invoke("DestroyPlayer", 1f);
        }
    }

    private void FartDisabler()
    {
        // Ends the timed effect from IsFarting: notifies Dude, clears the flag and stops the
        // particle.
        Dude.instance.StopFarting();
        IsFarting = false;
        fartParticle.Stop();
    }

    private void DestroyPlayer()
    {
        rigidbody2D.isKinematic = true;
    }

    /// <summary>
    /// Covers three scopes: this object's children, its ancestors, and every child of the parent,
    /// which includes the separate tire objects.
    /// </summary>
    private void DisableColliders()
    {
        foreach (Collider2D c in GetComponentsInChildren<Collider2D>())
        {
            c.enabled = false;
        }

        foreach (Collider2D c in GetComponentsInParent<Collider2D>())
        {
            c.enabled = false;
        }

        foreach (Collider2D c in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            c.enabled = false;
        }

    }

    /// <summary>
    /// Mirror of DisableColliders, which also switches the player's MeshPenetration components back
    /// on.
    /// </summary>
    private void EnableColliders()
    {
        foreach (Collider2D c in GetComponentsInChildren<Collider2D>())
        {
            c.enabled = true;
        }

        foreach (Collider2D c in GetComponentsInParent<Collider2D>())
        {
            c.enabled = true;
        }

        foreach (Collider2D c in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            c.enabled = true;
        }

        MeshPenetration[] mps = GameObject.FindObjectsOfType<MeshPenetration>();

        foreach (MeshPenetration mp in mps)
        {
            if (mp.transform.root.FindChild("Body").CompareTag("Player"))
            {
                mp.enabled = true;
            }
        }
    }

    /// <summary>
    /// Clears input and the front and rear motor copies, stops the rear tire's rotation, then
    /// re-enables colliders and every joint motor.
    /// </summary>
    public void ResetPlayer()
    {
        Direction = 0;
        motorBack.motorSpeed = 0;
        motorFront.motorSpeed = 0;
        tireRigidBody2D.rotation = 0;
        tireRigidBody2D.angularVelocity = 0;

        CarInfo.RPM = tireRigidBody2D.angularVelocity;

        EnableColliders();
        foreach (WheelJoint2D w in wheelJoints)
        {
            w.useMotor = true;
        }
    }
}
