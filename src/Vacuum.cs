/*
 * Runs the sipping game. A strength slider sweeps back and forth, and each Space press spends its
 * value to drain milk, while particles drain by ten minus that value. When one amount can no
 * longer cover a sip, the round is scored, difficulty rises and the glass refills, until the tenth
 * level ends the game. Input is ignored until NotFinished is set, which TypingEffect does after
 * its text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Vacuum : MonoBehaviour
{
    public Glass Glass;
    public Slider VacuumSlider;
    public Slider MilkSlider;
    public Slider ParticleSlider;
    public float SuccessAmount;
    public AudioSource GulpSound;
    public AudioSource MeowSound;
    public Text MilkText;
    public Text ParticleText;
    public Text ScoreText;
    public Text LevelText;
    public Text EndText;
    public LevelManager level;
    public GameObject EndOfGame;
    /// <summary>
    /// Space presses are ignored while this is false; TypingEffect sets it true, and the end of the
    /// game sets it false.
    /// </summary>
    public bool NotFinished = false;

    private float _vacuumStrength;
    private bool _sliderDirection;
    private float _initialMilk;
    private float _initialParticle;

    // Start is called before the first frame update
    void Start()
    {
        // These starting amounts are the 100 percent base for the milk and particle readouts.
        Glass.SetAmounts();
        _initialMilk = Glass.MilkAmount;
        _initialParticle = Glass.ParticleAmount;
    }

    // Update is called once per frame
    void Update()
    {
        // The slider moves twice as fast above 0.75 going up and below 0.25 going down, and every
        // speed is scaled by Difficulty + 1.
        if (!_sliderDirection)
        {
            if (VacuumSlider.value > 0.75f)
            {
                VacuumSlider.value += Time.deltaTime * 4f*(level.Difficulty+1);
            } else
            {
                VacuumSlider.value += Time.deltaTime * 2f*(level.Difficulty+1);
            }
        }
        else {
            if (VacuumSlider.value < 0.25f)
            {
                VacuumSlider.value -= Time.deltaTime * 4f * (level.Difficulty + 1);
            }
            else {
                VacuumSlider.value -= Time.deltaTime * 2f * (level.Difficulty + 1);
            }
        }
        // Slider clamps its value to its range, so an overshoot lands exactly on maxValue and the
        // exact comparison still flips the sweep.
        if (VacuumSlider.value == VacuumSlider.maxValue)
        {
            _sliderDirection = !_sliderDirection;
        } else if (VacuumSlider.value <= 0)
        {
            _sliderDirection = !_sliderDirection;
        }
        if (Input.GetKeyDown(KeyCode.Space) && NotFinished)
        {
            _vacuumStrength = VacuumSlider.value;
            // A sip is taken only if both amounts stay above zero and the strength is positive. A
            // zero-strength press with enough left in the glass does nothing.
            if (Glass.MilkAmount - _vacuumStrength > 0 && 
                Glass.ParticleAmount - 10 + _vacuumStrength > 0 && _vacuumStrength > 0)
            {
                Glass.MilkAmount -= _vacuumStrength;
                // Strength trades milk against particles: at 0.8, milk drops by 0.8 and particles
                // drop by 9.2.
                Glass.ParticleAmount -= 10 - _vacuumStrength;
                GulpSound.Play();
                // Readouts show percent of the round's starting amounts; for example, 50 milk left
                // of 100 shows 50%.
                MilkText.text = 100 * Glass.MilkAmount / _initialMilk + "%";
                ParticleText.text = 100 * Glass.ParticleAmount / _initialParticle + "%";
                MilkSlider.value = 100 * Glass.MilkAmount / _initialMilk;
                ParticleSlider.value = 100 * Glass.ParticleAmount / _initialParticle;
            }
            else
            {
                // Particles running short is checked before milk and ends the round as a particle
                // finish.
                if (Glass.ParticleAmount < 10 - _vacuumStrength)
                {
                    CalculateScore(false);
                }
                else if (Glass.MilkAmount < _vacuumStrength)
                {
                    CalculateScore(true);
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("StartMenu");
        }
    }

    void CalculateScore(bool isMilkOver)
    {
        MeowSound.Play();
        if (isMilkOver)
        {
            // The score adds 100 minus what is left of the other substance: milk running out with
            // 30 particles left adds 70.
            SuccessAmount += 100 - Glass.ParticleAmount;
        } else
        {
            SuccessAmount += 100 - Glass.MilkAmount;
        }
        ScoreText.text = "score: " + (int)SuccessAmount;
        // Difficulty runs from 0 to 9, giving ten levels, which are shown as Difficulty + 1.
        if (level.Difficulty < 9)
        {
            level.Difficulty++;
            LevelText.text = "level " + (level.Difficulty + 1);
            Glass.SetAmounts();
            _initialMilk = Glass.MilkAmount;
            _initialParticle = Glass.ParticleAmount;
            MilkSlider.value = 100;
            ParticleSlider.value = 100;
        }
        else
        {
            // Stops Space handling and appends the final whole-number score to the end text.
            NotFinished = false;
            EndOfGame.SetActive(true);
            EndText.text += (int)SuccessAmount;
        }
            
    }

}
