/*
 * Holds an inspector-assigned SkillShield reference; enabling this component runs no code.
 */
using UnityEngine;

public class SkillShieldGuage : MonoBehaviour
{
    [SerializeField] private SkillShield skillShield;


    private void OnEnable()
    {
    }
}
