/*
 * Action tasks for a NodeCanvas graph that drives a car, passing values to one another only
 * through blackboard parameters. Most of these tasks do their work once in OnExecute and call
 * EndAction(true) straight away, so they finish in the same tick. BoostCar, FixRotation,
 * TimeMoveZero and AddTime never call EndAction and keep running until the graph stops them.
 * BoostCar and FixRotation attach a handler to MonoManager's fixed update in OnExecute and remove
 * it in OnStop, so their forces act at the physics rate only while the task is active.
 */
using System.Collections.Generic;
using UnityEngine;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using ParadoxNotion.Services;
using GameDataEditor;
namespace Car
{
    /// <summary>
    /// Finishes with success as soon as it runs and reads or changes nothing.
    /// </summary>
    [Category("Car")]
    public class GetCarWheelHitInfo : ActionTask
    {
    

        protected override string OnInit()
        {
            return null;
        }

        protected override void OnExecute()
        {
            EndAction(true);
        }

        protected override void OnUpdate()
        {

        }

        protected override void OnStop()
        {

        }

        protected override void OnPause()
        {

        }
    }
    /// <summary>
    /// Copies one car's stats from game data into blackboard parameters, scaling speed and handling
    /// by the car's current level.
    /// </summary>
    [Category("Car")]
    public class LoadCarData : ActionTask
    {
        public BBParameter<string> carName;
        public BBParameter<float> hp;
        public BBParameter<float> maxhp;
        public BBParameter<float> gas;
        public BBParameter<float> maxgas;
        public BBParameter<float> oldspeed;
        public BBParameter<float> rotateForce;


        protected override string OnInit()
        {
            return null;
        }
        
        protected override void OnExecute()
        {
            GameDataEditor.GDECarData data;
            // If no entry matches carName, data stays null, every output parameter keeps its
            // previous value, and the task still succeeds.
            Main.Sington().GetGameDate().TryGetCustom(carName.value, out data);
            if (data!=null) {
                // Linear level scaling: speed 50 at nowLevel 2 with speedAdd 5 gives 50 + 2 * 5 =
                // 60, and level 0 gives the base value.
                oldspeed.value = data.speed + (data.nowLevel * data.speedAdd);
                rotateForce.value = data.handl + (data.nowLevel * data.handlAdd);
                // Current and maximum values start equal for hp here and for gas below, so the car
                // begins full.
                hp.value = data.hp;
                maxhp.value = data.hp;
                gas.value = data.gas;
                maxgas.value = data.gas;
            }
            EndAction(true);
        }

        protected override void OnUpdate()
        {

        }

        protected override void OnStop()
        {

        }

        protected override void OnPause()
        {

        }
    }
    /// <summary>
    /// Broadcasts messName with an optional payload through the default notification center, using
    /// the agent Transform as sender, then finishes.
    /// </summary>
    [Category("Car")]
    public class PostNotification : ActionTask<Transform>
    {
        public BBParameter<string> messName;
        public BBParameter<object> value;

        protected override string OnInit()
        {
            return null;
        }

        protected override void OnExecute()
        {
            NotificationCenter.DefaultCenter.PostNotification(agent, messName.value, value.value);
            EndAction(true);
        }

        protected override void OnUpdate()
        {

        }

        protected override void OnStop()
        {

        }

        protected override void OnPause()
        {

        }
    }
    /// <summary>
    /// Pushes the agent forward on every physics step for as long as the task runs.
    /// </summary>
    [Category("Car")]
    public class BoostCar : ActionTask<Transform>
    {
        public BBParameter<float> force;
        Rigidbody rigibody;
        protected override string OnInit()
        {
            return null;
        }

        protected override void OnExecute()
        {
            // The Rigidbody is looked up on each execution, so the agent needs one before the task
            // starts.
            rigibody = agent.GetComponent<Rigidbody>();
            MonoManager.current.onFixedUpdate += OnFixedUpdate;
        }

        protected override void OnUpdate()
        {
         
        }
        void OnFixedUpdate()
        {
            // Acceleration mode ignores mass, so force.value is a change in velocity per second
            // along the car's current facing.
            rigibody.AddForce(agent.forward * force.value, ForceMode.Acceleration);
        }
        protected override void OnStop()
        {
            // Removing the handler is what ends the boost; if this were skipped, the force would
            // keep firing after the task stops.
            MonoManager.current.onFixedUpdate -= OnFixedUpdate;
        }

        protected override void OnPause()
        {

        }
    }
    /// <summary>
    /// Car control each frame and each physics step: sends throttle to RCCCarControllerV2, drains
    /// gas, switches top speed while boosting, and applies or damps pitch torque.
    /// </summary>
    [Category("Car")]
    public class FixRotation : ActionTask<Transform>
    {
        public BBParameter<float> oldSpeed;
        public BBParameter<float> boostSpeed;
        public BBParameter<float> boostForce;
        public BBParameter<float> rotateForce;
        public BBParameter<float> inputDir;
        public BBParameter<float> angleInputDir;
        public BBParameter<float> maxAngleSpeed;
        public BBParameter<float> gas;
        /// <summary>
        /// These plain fields are set in the editor rather than from the blackboard, and they
        /// choose whether torque and damping run.
        /// </summary>
        public bool useRotate;
        public BBParameter<bool> boost;
        public bool useRotateEx;
        Rigidbody rigibody;

        protected override void OnExecute()
        {
            rigibody = agent.GetComponent<Rigidbody>();
            MonoManager.current.onFixedUpdate += OnFixedUpdate;
        }
        protected override void OnStop()
        {
            MonoManager.current.onFixedUpdate -= OnFixedUpdate;
        }
        protected override void OnUpdate()
        {
            agent.GetComponent<RCCCarControllerV2>().motorInput = inputDir.value;
            // Gas drops by the absolute input per second, so a full input of 1 or -1 held for 0.5
            // s uses 0.5.
            gas.value -= Mathf.Abs(inputDir.value) * Time.deltaTime;
            // Keeps only the spin around the world x axis, clearing yaw and roll every frame.
            rigibody.angularVelocity = new Vector3(rigibody.angularVelocity.x, 0, 0);
        }

        private void OnFixedUpdate()
        {
            if (boost.value)
            {
                // The boost force uses the world forward axis in mass-dependent Force mode.
                rigibody.AddForce(Vector3.forward * boostForce.value, ForceMode.Force);
                agent.GetComponent<RCCCarControllerV2>().maxspeed = boostSpeed.value;
                // Caps speed at a third of boostSpeed. With boostSpeed 90, a body moving at 35
                // gives 35 * 3 = 105 > 90, so its velocity is rescaled to about 30 in the same
                // direction.
                if (rigibody.velocity.magnitude * 3 > boostSpeed.value)
                {
                    rigibody.velocity = rigibody.velocity.normalized * boostSpeed.value * 0.33333f;
                }
            }
            else
            {
                // Outside a boost, the controller's top speed goes back to oldSpeed.
                agent.GetComponent<RCCCarControllerV2>().maxspeed = oldSpeed.value;
            }
            if (useRotate)
            {
                // Limits spin to 3 radians per second, then adds torque about the car's right
                // axis, scaled by rotateForce and by the sign and size of the tilt input.
                rigibody.maxAngularVelocity = 3;
                rigibody.AddTorque(rotateForce.value * angleInputDir.value * agent.right, ForceMode.Force);
            }
            if (useRotateEx)
            {
                // When the tilt input opposes the current pitch spin, the spin is eased toward
                // zero by a factor of 5 * Time.deltaTime per step, for example 0.1 of it with a
                // 0.02 s step.
                if (rigibody.angularVelocity.x < 0 && angleInputDir.value > 0)
                {
                    rigibody.angularVelocity = Vector3.Lerp(rigibody.angularVelocity, Vector3.zero, 5 * Time.deltaTime);
                }
                if (rigibody.angularVelocity.x > 0 && angleInputDir.value < 0)
                {
                    rigibody.angularVelocity = Vector3.Lerp(rigibody.angularVelocity, Vector3.zero, 5 * Time.deltaTime);
                }
            }
        }

        protected override string OnInit()
        {
            return null;
        }
    }


    /// <summary>
    /// Replaces the car with flying debris: spawns an explosion effect, then a physics copy of
    /// every listed body piece.
    /// </summary>
    [Category("Car")]
    public class BreakCar : ActionTask<Transform>
    {
        public BBParameter<List<GameObject>> bodyList;
        public BBParameter<GameObject> expoEffect;

        protected override string OnInit()
        {
            return null;
        }

        protected override void OnExecute()
        {
            CreatBreakBody();
            EndAction(true);
        }

        public void CreatBreakBody()
        {
            // The effect appears at the agent's position with no rotation.
            Object.Instantiate(expoEffect.value, agent.transform.position, Quaternion.Euler(0, 0, 0));
            for (int i = 0; i < bodyList.value.Count; i++)
            {
                var piece = bodyList.value[i];
                // Copies are made at each piece's current world pose, and the listed pieces
                // themselves are left unchanged.
                GameObject obj = Object.Instantiate(piece, piece.transform.position, piece.transform.rotation);
                obj.AddComponent<Rigidbody>();
                obj.AddComponent<BoxCollider>();
                // An upward impulse of 20 to 29, since integer Random.Range excludes its maximum,
                // with no sideways push.
                obj.GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(0, 0), Random.Range(20, 30), Random.Range(0, 0)), ForceMode.Impulse);
                // Raised above the default cap so that the large torque below can actually spin
                // the pieces fast.
                obj.GetComponent<Rigidbody>().maxAngularVelocity = 100;
                obj.GetComponent<Rigidbody>().drag = 0.6f;
                // A random impulse torque of 50 to 99 on each axis, while the drag of 0.6 slows
                // the pieces over time.
                obj.GetComponent<Rigidbody>().AddTorque(new Vector3(Random.Range(50, 100), Random.Range(50, 100), Random.Range(50, 100)), ForceMode.Impulse);
            }
        }

        protected override void OnUpdate()
        {

        }

        protected override void OnStop()
        {

        }

        protected override void OnPause()
        {

        }
    }
    /// <summary>
    /// Counts the timer parameter down toward zero while the task runs and never ends by itself.
    /// </summary>
    [Category("Car")]
    public class TimeMoveZero : ActionTask
    {
        public BBParameter<float> timer;

        protected override string OnInit()
        {
            return null;
        }

        protected override void OnExecute()
        {

        }

        protected override void OnUpdate()
        {
            if (timer.value > 0)
            {
                // MoveTowards clamps at zero, so 0.01 with a 0.016 s frame gives 0 rather than
                // -0.006.
                timer.value = Mathf.MoveTowards(timer.value, 0, Time.deltaTime);
            }
        }

        protected override void OnStop()
        {
        }

        protected override void OnPause()
        {
        }
    }
    /// <summary>
    /// Hands the car over to automatic braking: turns player control off, turns auto brake on and
    /// sets Rigidbody drag to 1, then finishes at once.
    /// </summary>
    [Category("Car")]
    public class AutoStopCar : ActionTask<Transform>
    {
        protected override string OnInit()
        {
            return null;
        }

        protected override void OnExecute()
        {
            agent.GetComponent<RCCCarControllerV2>().canControl = false;
            agent.GetComponent<RCCCarControllerV2>().autoBreak = true;
            agent.GetComponent<Rigidbody>().drag = 1;
            EndAction(true);
        }

        protected override void OnUpdate()
        {

        }

        protected override void OnStop()
        {

        }

        protected override void OnPause()
        {

        }
    }
    /// <summary>
    /// Each frame adds the frame time to the time parameter, or subtracts it when isAdd is false,
    /// until the graph stops the task, with no limit either way.
    /// </summary>
    [Category("Car")]
    public class AddTime : ActionTask
    {
        public BBParameter<float> time;
        public bool isAdd = true;

        protected override string OnInit()
        {
            return null;
        }

        protected override void OnUpdate()
        {
            if (isAdd)
            {
                time.value += Time.deltaTime;
            }
            else
            {
                time.value -= Time.deltaTime;
            }
        }
    } 
}
