/*
 * Drives a drink machine with a row of three drinks. If no drink is moving, a click plays the
 * machine animation and sound. After 0.8 s the front drink drops to the target below, the other
 * two shift forward, and a copy of a reference object fills the back slot. The dropped drink gets
 * its colliders and tumbles to the target. On the first press afterwards, it moves to the current
 * floor and turns upright.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

    public class DrinkBoxGroup : InteractableObject
    {
        public SoundType m_Sound = SoundType.DrinkMashine;
        public List<GameObject> m_Drinks= new List<GameObject>();

        private Transform m_DropTarget;
        private GameObject m_Particle1;
        private GameObject m_Particle2;

        private bool m_CanCreate = true;
        private Vector3 m_FrontSlot, m_MiddleSlot, m_BackSlot;

        private float m_RandomHeight = 0.08f;
        private float m_RandomWidth = 0.15f;

        private GameObject m_DrinkReference;

        protected override void Start()
        {
            m_DropTarget = transform.parent.Find("DropTarget");
            m_DrinkReference = transform.Find("DrinkReference").gameObject;

            m_Particle1 = transform.parent.Find("Particle1").gameObject;
            m_Particle2 = transform.parent.Find("Particle2").gameObject;

            // Needs at least three drinks; their start positions become the fixed front, middle and
            // back slots.
            m_FrontSlot = m_Drinks[0].transform.position;
            m_MiddleSlot = m_Drinks[1].transform.position;
            m_BackSlot = m_Drinks[2].transform.position;
        }

        public override void ActionClick(Vector3 mousePosition)
        {
            base.ActionClick(mousePosition);

            if (m_CanCreate)
            {
                // Blocks new clicks until the new front drink's slide finishes.
                m_CanCreate = false;
                StartCoroutine(Animate());
                App._Instance.m_Sounds.PlayOneShot(m_Sound);
            }
        }

        private IEnumerator Animate()
        {
            transform.parent.GetComponent<Animator>().Play("DrinksMashine");

            yield return new WaitForSeconds(0.8f);

            CreateDrink();
        }

        private void CreateDrink()
        {
            // The old front drink leaves the row, and the other two move up one place in the list.
            GameObject first = m_Drinks[0];
            m_Drinks[0] = m_Drinks[1];
            m_Drinks[1] = m_Drinks[2];

            // The clone of the reference is placed in the back slot, parented here and activated.
            m_Drinks[2] = Instantiate(m_DrinkReference, m_BackSlot, Quaternion.identity);
            m_Drinks[2].transform.SetParent(transform);
            m_Drinks[2].SetActive(true);

            // Only the front drink's tween reopens m_CanCreate.
            TweenPosition.Begin(m_Drinks[0], 0.3f, m_FrontSlot, m_MiddleSlot, delegate() { m_CanCreate = true; }, UITweener.Method.Linear);
            TweenPosition.Begin(m_Drinks[1], 0.3f, m_MiddleSlot, m_BackSlot);
            AnimateFalling(first.GetComponent<GravityObject>());
            if (first.GetComponent<PolygonCollider2D>() != null)
            {
                first.GetComponent<PolygonCollider2D>().enabled = true;
            }
            if (first.GetComponent<BoxCollider2D>() != null)
            {
                foreach (BoxCollider2D item in first.GetComponents<BoxCollider2D>())
                {
                    item.enabled = true;
                }
            }
        }

        private void AnimateFalling(GravityObject gObject)
        {
            // Casts down up to 100 units from the drink's bottom center against its mask to
            // measure the fall.
            RaycastHit2D hit = Physics2D.Raycast(gObject.m_Bottom.GetCenterPoint(), -Vector2.up, 100, gObject.m_Mask);

            float distance = Vector2.Distance(gObject.m_Bottom.GetCenterPoint(), hit.point);

            // distance / (distance * 3) is a third of a second for any nonzero distance. The
            // target subtracts the bottom's center offset so the drink's bottom lands near the
            // drop target.
            TweenPosition.Begin(gObject.gameObject, distance / (distance * 3), m_DropTarget.position + GetRandomOffset() - gObject.m_Bottom.m_Center, gObject.transform.position,
                delegate()
                    {
                        gObject.GetComponent<GravityObject>().DropSound();
                        StartCoroutine(AnimateParticles());
                        gObject.GetComponent<OrderedObject>().OrderObject(ZLayer.Idle);
                        // The press handler runs once: it reparents the drink to the current
                        // floor, turns it back to zero rotation, and removes itself.
                        gObject.GetComponent<InteractableObject>().AddEvent(ActionType.Down, gameObject, delegate
                            {
                                gObject.transform.SetParent(App._Instance.m_Camera.m_FloorObjects[App._Instance.m_Camera.m_CurrentFloor].transform);
                                TweenRotation.Begin(gObject.gameObject, distance / 8, Quaternion.Euler(0, 0, 0));
                                gObject.GetComponent<InteractableObject>().RemoveEvent(ActionType.Down, gameObject);
                            },5);
                    }, UITweener.Method.EaseIn);
            // Rotation time grows with the fall; a 2-unit drop turns to -90 degrees over 0.25 s.
            TweenRotation.Begin(gObject.gameObject, distance / 8, Quaternion.Euler(0, 0, -90));
        }

        private IEnumerator AnimateParticles()
        {
            m_Particle1.SetActive(true);
            m_Particle2.SetActive(true);

            yield return new WaitForSeconds(1);

            m_Particle1.SetActive(false);
            m_Particle2.SetActive(false);
        }

        public Vector3 GetRandomOffset()
        {
            // x falls between -0.15 and 0.08, and y between 0 and 0.08.
            return new Vector3(UnityEngine.Random.Range(m_RandomWidth * -1, m_RandomHeight), UnityEngine.Random.Range(0, m_RandomHeight), 0);
        }
    }
