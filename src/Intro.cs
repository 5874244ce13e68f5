/*
 * Plays a timed intro sequence: a fading splash logo, then background frame animations with text
 * layers fading in and out over them, then a two-layer end logo with a sound, and a final overlay
 * fade before control goes back to the game. The owner calls Start, then Update and Draw each
 * frame. Update advances a top-level state machine in m_state, and while it is SHOW_INTRO it also
 * drives two separate sub-machines, UpdateText for the text layers and UpdateAnim for the
 * animations. Draw only reads the same fields. The animation machine alone moves the sequence past
 * SHOW_INTRO, a button press can skip ahead, and Clear releases the loaded resources.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SGSCore;

namespace Game
{
	/// <summary>
	/// Every state field is written by Start, StartIntro and Update and only read by Draw, so what
	/// appears on screen in a frame is decided by the preceding Update calls.
	/// </summary>
	public class Intro
	{
		#region FIELDS
		/// <summary>
		/// Owning game: supplies the sound volume setting, the shared m_a_pressed input latch and
		/// the onIntroFinished callback. Clear sets it to null.
		/// </summary>
		protected Game m_game;

		protected Texture2D m_logo;
		/// <summary>
		/// Opacity of the splash logo on a 0–255 scale, rounded to a byte in Draw and read only
		/// while m_state is one of the three logo states.
		/// </summary>
		protected float m_alpha;
		SpriteFont m_font;

		/// <summary>
		/// Top-level sequence, in order: FADE_IN_LOGO, SHOW_LOGO, FADE_OUT_LOGO, SHOW_INTRO,
		/// WAIT_SHOW_DECAY, SHOW_DECAY, FADE_PART2, WAIT_FADE_OUT, FADE_OUT.
		/// </summary>
		enum INTRO_STATE
		{
			/// <summary>
			/// Default value of the enum, so m_state sits here until Start is called. Update and
			/// Draw do nothing in it, except that a skip press still calls onIntroFinished.
			/// </summary>
			WAIT,

			FADE_IN_LOGO,
			SHOW_LOGO,
			FADE_OUT_LOGO,

			/// <summary>
			/// The only state in which UpdateText and UpdateAnim run; UpdateAnim leaves it after
			/// the last animation.
			/// </summary>
			SHOW_INTRO,

			/// <summary>
			/// Draw falls into its default branch here, so whatever text layer the now frozen text
			/// state still selects keeps being drawn, while the animation layer draws nothing
			/// because its state is WAIT.
			/// </summary>
			WAIT_SHOW_DECAY,
	
			SHOW_DECAY,
			FADE_PART2,

			WAIT_FADE_OUT,

			FADE_OUT,
		};

		INTRO_STATE m_state;

		/// <summary>
		/// Per-step text cycle: FADE_IN plays fade-ins, SHOW holds for m_text_timer seconds,
		/// FADE_OUT plays fade-outs, WAIT pauses. Which list entries are used depends on
		/// m_current_text.
		/// </summary>
		enum INTRO_TEXT_STATE
		{
			FADE_IN,
			SHOW,
			FADE_OUT,
			WAIT,
		};

		/// <summary>
		/// Same four phases for the background animation, driven by m_fade_anim over the current
		/// entry of m_anims.
		/// </summary>
		enum INTRO_ANIM_STATE
		{
			FADE_IN,
			SHOW,
			FADE_OUT,
			WAIT,
		};

		/// <summary>
		/// Starts as WAIT so no text is drawn until StartIntro sets FADE_IN.
		/// </summary>
		INTRO_TEXT_STATE m_text_state = INTRO_TEXT_STATE.WAIT;
		INTRO_ANIM_STATE m_anim_state = INTRO_ANIM_STATE.WAIT;

		/// <summary>
		/// Seconds left in the text SHOW or WAIT phase. A value of 0 ends the phase on the very
		/// next update, because it is decremented before the &lt;= 0 test, even when elapsed is
		/// zero.
		/// </summary>
		float m_text_timer;
		/// <summary>
		/// Text step from 0 to 15, not an index into m_texts or m_text_anims. Each switch in
		/// UpdateText and Draw maps a step to the entries it uses. Step 15 has no case anywhere, so
		/// the text layers stay idle once it is reached.
		/// </summary>
		int m_current_text;
		float m_anim_timer;
		/// <summary>
		/// Position in m_anims, -1 before the first animation starts. The per-animation timings in
		/// UpdateAnim are keyed on this position, not on folder numbers.
		/// </summary>
		int m_current_anim;

		/// <summary>
		/// Seconds left in the timed top-level states SHOW_LOGO, WAIT_SHOW_DECAY, SHOW_DECAY and
		/// WAIT_FADE_OUT.
		/// </summary>
		protected float m_timer;
		protected bool m_fade_in_part;

		/// <summary>
		/// Alias of the m_anims entry being shown. It is null until the first animation starts,
		/// which is only reached through the WAIT phase, and Draw and UpdateAnim touch it only
		/// outside WAIT.
		/// </summary>
		protected Animation2D m_anim;
		/// <summary>
		/// Full-screen overlay reused for every animation's fade-in and fade-out and then for the
		/// final fade. UpdateAnim rewrites its m_reverse flag before each use, and the final fade
		/// uses the value left there.
		/// </summary>
		protected Animation2D m_fade_anim;

		protected string m_text = "";
		/// <summary>
		/// Seven background animations, played in list order. Position 3 holds folder 5, position 4
		/// folder 4, position 5 folder 7 and position 6 folder 6.
		/// </summary>
		protected List<Animation2D> m_anims = new List<Animation2D>();
		/// <summary>
		/// 38 textures addressed by fixed index from the fade lists and from Draw, so inserting or
		/// reordering a LoadTexture call below shifts every later index.
		/// </summary>
		protected List<Texture2D> m_texts = new List<Texture2D>();

		/// <summary>
		/// 32 fades over single m_texts entries. The entries played in FADE_IN were all built with
		/// true, and those played in FADE_OUT with false, usually as a pair over the same texture.
		/// </summary>
		List<AlphaAnimation> m_text_anims = new List<AlphaAnimation>();
		/// <summary>
		/// 22 blur overlays, each set to 60 FPS. While its text fades, each one is restarted
		/// whenever it stops, so it keeps cycling until that text's own fade ends.
		/// </summary>
		List<AlphaAnimation> m_text_blurs = new List<AlphaAnimation>();

		/// <summary>
		/// Two-layer end logo: m_decay_logo is shown first, then m_part2 fades in over it through
		/// m_part2_anim.
		/// </summary>
		protected Texture2D m_decay_logo;
		protected Texture2D m_part2;
		protected AlphaAnimation m_part2_anim;

		/// <summary>
		/// The music is played through m_music_inst so that it can be stopped when the end logo
		/// appears. m_logo_sound is played once, without an instance.
		/// </summary>
		protected SoundEffect m_music;
		protected SoundEffectInstance m_music_inst;
		protected SoundEffect m_logo_sound;
		#endregion

		#region METHODS
		/// <summary>
		/// Loads every texture, sound and animation up front, so nothing is loaded while the intro
		/// runs. The order of the loads below fixes the indices used everywhere else.
		/// </summary>
		public Intro(Game game, SGSContentLoader CL)
		{
			m_game = game;
			m_logo = CL.LoadTexture("Intro/sg_logo");
			m_font = CL.LoadFont("Fonts/SpriteFont3");

			m_fade_anim = new AlphaAnimation(m_game, 50, true, CL.LoadTexture("HUD/black"));

			// 1
			{
				// All seven animations get identical settings; only the folder differs.
				TextureAnimation anim = new TextureAnimation(game, CL, "Intro/Animations/1/", 5, false);
				anim.SetFPS(10);
				anim.m_frame_smoothing = true;
				anim.UseCombinedFrames(4, 4, 70);
				CL.AddContent(anim);
				m_anims.Add(anim);

				// 2
				anim = new TextureAnimation(game, CL, "Intro/Animations/2/", 5, false);
				anim.SetFPS(10);
				anim.m_frame_smoothing = true;
				anim.UseCombinedFrames(4, 4, 70);
				CL.AddContent(anim);
				m_anims.Add(anim);

				// 3
				anim = new TextureAnimation(game, CL, "Intro/Animations/3/", 5, false);
				anim.SetFPS(10);
				anim.m_frame_smoothing = true;
				anim.UseCombinedFrames(4, 4, 70);
				CL.AddContent(anim);
				m_anims.Add(anim);

				// 5
				anim = new TextureAnimation(game, CL, "Intro/Animations/5/", 5, false);
				anim.SetFPS(10);
				anim.m_frame_smoothing = true;
				anim.UseCombinedFrames(4, 4, 70);
				CL.AddContent(anim);
				m_anims.Add(anim);

				// 4
				anim = new TextureAnimation(game, CL, "Intro/Animations/4/", 5, false);
				anim.SetFPS(10);
				anim.m_frame_smoothing = true;
				anim.UseCombinedFrames(4, 4, 70);
				CL.AddContent(anim);
				m_anims.Add(anim);

				// 7
				anim = new TextureAnimation(game, CL, "Intro/Animations/7/", 5, false);
				anim.SetFPS(10);
				anim.m_frame_smoothing = true;
				anim.UseCombinedFrames(4, 4, 70);
				CL.AddContent(anim);
				m_anims.Add(anim);

				// 6
				anim = new TextureAnimation(game, CL, "Intro/Animations/6/", 5, false);
				anim.SetFPS(10);
				anim.m_frame_smoothing = true;
				anim.UseCombinedFrames(4, 4, 70);
				CL.AddContent(anim);
				m_anims.Add(anim);
			}

			// textures
			{
				// Groups follow the text steps. Within a group, list order does not always follow
				// the file suffix: index 7 is itlookslike_2 and index 8 is itlookslike_1. Check
				// the index, not the suffix, when wiring a texture.
				m_texts.Add(CL.LoadTexture("Intro/1_myname"));
				m_texts.Add(CL.LoadTexture("Intro/1_myname_blur"));

				m_texts.Add(CL.LoadTexture("Intro/2_iwokeup_1"));
				m_texts.Add(CL.LoadTexture("Intro/2_iwokeup_2"));
				m_texts.Add(CL.LoadTexture("Intro/2_iwokeup_3"));
				m_texts.Add(CL.LoadTexture("Intro/2_iwokeup_4"));
				m_texts.Add(CL.LoadTexture("Intro/2_iwokeup_5"));

				m_texts.Add(CL.LoadTexture("Intro/3_itlookslike_2"));
				m_texts.Add(CL.LoadTexture("Intro/3_itlookslike_1"));
				m_texts.Add(CL.LoadTexture("Intro/3_itlookslike_4"));
				m_texts.Add(CL.LoadTexture("Intro/3_itlookslike_3"));
				m_texts.Add(CL.LoadTexture("Intro/3_itlookslike_5"));

				m_texts.Add(CL.LoadTexture("Intro/3_2_itlookslike_1"));
				m_texts.Add(CL.LoadTexture("Intro/3_2_itlookslike_2"));
				m_texts.Add(CL.LoadTexture("Intro/4_butmyhead_2"));
				m_texts.Add(CL.LoadTexture("Intro/4_butmyhead_1"));
				m_texts.Add(CL.LoadTexture("Intro/4_butmyhead_4"));
				m_texts.Add(CL.LoadTexture("Intro/4_butmyhead_3"));
				m_texts.Add(CL.LoadTexture("Intro/4_butmyhead_5"));

				m_texts.Add(CL.LoadTexture("Intro/5_theapartmentlooked_1"));
				m_texts.Add(CL.LoadTexture("Intro/5_theapartmentlooked_2"));
				m_texts.Add(CL.LoadTexture("Intro/5_theapartmentlooked_3"));
				m_texts.Add(CL.LoadTexture("Intro/5_theapartmentlooked_4"));
				m_texts.Add(CL.LoadTexture("Intro/5_theapartmentlooked_5"));
				m_texts.Add(CL.LoadTexture("Intro/5_theapartmentlooked_6"));
				m_texts.Add(CL.LoadTexture("Intro/5_theapartmentlooked_7"));

				m_texts.Add(CL.LoadTexture("Intro/6_maybethedisturbed_1"));
				m_texts.Add(CL.LoadTexture("Intro/6_maybethedisturbed_2"));
				m_texts.Add(CL.LoadTexture("Intro/6_maybethedisturbed_3"));
				m_texts.Add(CL.LoadTexture("Intro/6_maybethedisturbed_4"));
				m_texts.Add(CL.LoadTexture("Intro/6_maybethedisturbed_5"));
				m_texts.Add(CL.LoadTexture("Intro/6_maybethedisturbed_5"));
				m_texts.Add(CL.LoadTexture("Intro/6_maybethedisturbed_5"));

				m_texts.Add(CL.LoadTexture("Intro/3_2_itlookslike_3"));
				m_texts.Add(CL.LoadTexture("Intro/3_2_itlookslike_4"));
				m_texts.Add(CL.LoadTexture("Intro/3_2_itlookslike_5"));
				m_texts.Add(CL.LoadTexture("Intro/7_white_1"));
				m_texts.Add(CL.LoadTexture("Intro/7_white_2"));
			}

			// text
			{
				// 1
				m_text_anims.Add(new AlphaAnimation(m_game, 50, true, m_texts[0]));
				// Entries 0 and 1 are the fade-in and fade-out of step 0, both over texture 0.
				m_text_anims.Add(new AlphaAnimation(m_game, 50, false, m_texts[0]));

				// 2
				m_text_anims.Add(new AlphaAnimation(m_game, 50, true, m_texts[3]));
				// Texture 5 fades in while Draw keeps texture 3 on screen directly. Entries 4 and
				// 5 then fade both out together.
				m_text_anims.Add(new AlphaAnimation(m_game, 50, true, m_texts[5]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, false, m_texts[3]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, false, m_texts[5]));

				// 3
				m_text_anims.Add(new AlphaAnimation(m_game, 50, true, m_texts[8]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, true, m_texts[10]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, true, m_texts[12]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, false, m_texts[8]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, false, m_texts[10]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, false, m_texts[12]));

				// 4
				m_text_anims.Add(new AlphaAnimation(m_game, 50, true, m_texts[15]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, true, m_texts[17]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, false, m_texts[15]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, false, m_texts[17]));

				// 5
				m_text_anims.Add(new AlphaAnimation(m_game, 50, true, m_texts[20]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, true, m_texts[22]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, true, m_texts[24]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, false, m_texts[20]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, false, m_texts[22]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, false, m_texts[24]));

				// 6
				m_text_anims.Add(new AlphaAnimation(m_game, 50, true, m_texts[27]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, true, m_texts[29]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, true, m_texts[29]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, false, m_texts[27]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, false, m_texts[29]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, false, m_texts[29]));

				// 7
				m_text_anims.Add(new AlphaAnimation(m_game, 50, true, m_texts[33]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, false, m_texts[33]));

				// 8
				m_text_anims.Add(new AlphaAnimation(m_game, 50, true, m_texts[37]));
				m_text_anims.Add(new AlphaAnimation(m_game, 50, false, m_texts[37]));
			}

			// blur
			{
				// 1
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[1]));
				// SetFPS is called through the list position just filled, so each literal index
				// must match the count of blurs added so far.
				m_text_blurs[0].SetFPS(60);

				// 2
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[2]));
				m_text_blurs[1].SetFPS(60);
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[4]));
				m_text_blurs[2].SetFPS(60);
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[6]));
				m_text_blurs[3].SetFPS(60);

				// 3
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[7]));
				m_text_blurs[4].SetFPS(60);
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[9]));
				m_text_blurs[5].SetFPS(60);
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[11]));
				m_text_blurs[6].SetFPS(60);
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[13]));
				m_text_blurs[7].SetFPS(60);
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[14]));
				m_text_blurs[8].SetFPS(60);

				// 4
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[16]));
				m_text_blurs[9].SetFPS(60);
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[18]));
				m_text_blurs[10].SetFPS(60);
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[19]));
				m_text_blurs[11].SetFPS(60);

				// 5
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[21]));
				m_text_blurs[12].SetFPS(60);
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[23]));
				m_text_blurs[13].SetFPS(60);
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[25]));
				m_text_blurs[14].SetFPS(60);
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[26]));
				m_text_blurs[15].SetFPS(60);
	
				// 6
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[28]));
				m_text_blurs[16].SetFPS(60);
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[28]));
				m_text_blurs[17].SetFPS(60);
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[30]));
				m_text_blurs[18].SetFPS(60);

				// 7
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[34]));
				m_text_blurs[19].SetFPS(60);

				// 8
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[35]));
				m_text_blurs[20].SetFPS(60);
				m_text_blurs.Add(new AlphaAnimation(m_game, 50, true, m_texts[36]));
				m_text_blurs[21].SetFPS(60);
			}

			m_decay_logo = CL.LoadTexture("Intro/logo");
			m_part2 = CL.LoadTexture("Intro/logo_part2");
			m_part2_anim = new AlphaAnimation(m_game, 100, true, m_part2);
			m_music = CL.LoadSound("Intro/Sound/intro_music");
			// An instance is needed so that Volume can be set in StartIntro and Stop can be called
			// in WAIT_SHOW_DECAY.
			m_music_inst = m_music.CreateInstance();
			m_logo_sound = CL.LoadSound("Intro/Sound/logo_sound");
		}

		/// <summary>
		/// Begins the sequence at the splash logo, fully transparent. Nothing plays before this is
		/// called, because m_state otherwise stays WAIT.
		/// </summary>
		public void Start()
		{
			m_state = INTRO_STATE.FADE_IN_LOGO;
			m_alpha = 0;
		}

		/// <summary>
		/// Text textures and the music instance are disposed, and the text, blur and part-two fades
		/// are cleared. Every other reference is only set to null. The null checks let it run more
		/// than once. Afterwards, Update throws on the null m_game on every call, and its catch
		/// block only prints the message.
		/// </summary>
		public virtual void Clear()
		{
			m_game = null;

			m_logo = null;
			m_anim = null;
			m_fade_anim = null;

			if (m_anims != null)
			{
				for (int i = 0; i < m_anims.Count; ++i)
					m_anims[i] = null;
				m_anims.Clear();
				m_anims = null;
			}

			if (m_text_anims != null)
			{
				for (int i = 0; i < m_text_anims.Count; ++i)
					if (m_text_anims[i] != null)
					{
						m_text_anims[i].Clear();
						m_text_anims[i] = null;
					}
				m_text_anims.Clear();
				m_text_anims = null;
			}

			if (m_text_blurs != null)
			{
				for (int i = 0; i < m_text_blurs.Count; ++i)
					if (m_text_blurs[i] != null)
					{
						m_text_blurs[i].Clear();
						m_text_blurs[i] = null;
					}
				m_text_blurs.Clear();
				m_text_blurs = null;
			}

			if (m_texts != null)
			{
				for (int i = 0; i < m_texts.Count; ++i)
					if (m_texts[i] != null)
					{
						// These textures are disposed directly, so the fade objects built over
						// them must not be drawn after this.
						m_texts[i].Dispose();
						m_texts[i] = null;
					}
				m_texts.Clear();
				m_texts = null;
			}

			m_decay_logo = null;
			m_part2 = null;

			if (m_part2_anim != null)
			{
				m_part2_anim.Clear();
				m_part2_anim = null;
			}

			m_font = null;

			m_music = null;

			if (m_music_inst != null)
			{
				m_music_inst.Dispose();
				m_music_inst = null;
			}

			m_logo_sound = null;
		}

		/// <summary>
		/// Entered at the end of the logo fade-out or on a skip press during the logo. The
		/// animation machine starts in WAIT with 5 seconds and index -1, so after 5 seconds WAIT
		/// raises the index to 0 and starts the first animation. Text step 0 starts fading in at
		/// once. Music volume is the sound setting times 0.1, so a setting of 7 gives 0.7.
		/// </summary>
		void StartIntro()
		{
			// init
			m_state = INTRO_STATE.SHOW_INTRO;
			m_anim_state = INTRO_ANIM_STATE.WAIT;
			m_anim_timer = 5;
			m_current_anim = -1;

			m_text_state = INTRO_TEXT_STATE.FADE_IN;
			m_current_text = 0;

			// Step 0's fade-in and blur must be started here, because the FADE_IN branch of
			// UpdateText only updates the current step and never calls Play on its fade.
			m_text_anims[0].Play();
			m_text_blurs[0].Play();

			// music
			m_music_inst.Volume = m_game.m_game_settings.m_sound_volume * 0.1f;
			m_music_inst.Play();
		}

		/// <summary>
		/// Advances one frame: first the skip input, then the current top-level state. Timers count
		/// down in seconds taken from elapsed. Any exception is printed and swallowed, so the
		/// fields keep whatever values they had when it was thrown, and the next call runs again
		/// from there.
		/// </summary>
		public virtual void Update(TimeSpan elapsed)
		{
			try
			{
				KeyboardState keys = Keyboard.GetState();

				// Gamepad A, gamepad Start and keyboard A all count as the skip input.
				if (GamePad.GetState(Game.PLAYER_INDEX).Buttons.A == ButtonState.Pressed ||
					GamePad.GetState(Game.PLAYER_INDEX).Buttons.Start == ButtonState.Pressed ||
					keys.IsKeyDown(Keys.A))
				{
					// m_a_pressed latches the press on the game object. Only the frame where the
					// input goes from released to pressed acts. The latch clears only when none of
					// the three inputs is down, so a held button skips once.
					if (!m_game.m_a_pressed)
					{
						m_game.m_a_pressed = true;
						// In trial mode the press is still latched but ignored, so the intro
						// cannot be skipped.
						if (!Guide.IsTrialMode)
						{
							// A press during the splash logo skips only the logo and starts the
							// main part. A press in any other state, including WAIT before Start,
							// ends the intro.
							if (m_state == INTRO_STATE.FADE_IN_LOGO ||
								m_state == INTRO_STATE.SHOW_LOGO ||
								m_state == INTRO_STATE.FADE_OUT_LOGO)
							{
								StartIntro();
								return;
							}
							m_game.onIntroFinished();
							return;
						}
					}
				}
				else
					m_game.m_a_pressed = false;

				switch (m_state)
				{
					// wait
					case INTRO_STATE.WAIT:
						break;

					// fade in logo
					case INTRO_STATE.FADE_IN_LOGO:
						// Alpha rises by 256 per second. A 16.7 ms frame adds about 4.3, so
						// reaching 255 takes just under one second.
						m_alpha += (float)elapsed.TotalMilliseconds * 0.001f * 256.0f;
						if (m_alpha >= 255)
						{
							m_alpha = 255;
							m_state = INTRO_STATE.SHOW_LOGO;
							// Hold the fully opaque logo for 3 seconds.
							m_timer = 3;
						}
						break;

					// show logo
					case INTRO_STATE.SHOW_LOGO:
						{
							// Milliseconds times 0.001 gives seconds, the same unit as the
							// TotalSeconds used by the later states.
							m_timer -= (float)elapsed.TotalMilliseconds * 0.001f;
							if (m_timer <= 0)
							{
								m_timer = 0;
								m_state = INTRO_STATE.FADE_OUT_LOGO;
							}
						}
						break;

					// fade out logo
					case INTRO_STATE.FADE_OUT_LOGO:
						// Falls by 128 per second, so the fade-out takes about 2 seconds from 255.
						m_alpha -= (float)elapsed.TotalMilliseconds * 0.001f * 128.0f;
						if (m_alpha <= 0)
						{
							// Reset before leaving, so the negative overshoot from this frame is
							// not kept.
							m_alpha = 255;
							StartIntro();
						}
						break;

					// show intro
					case INTRO_STATE.SHOW_INTRO:
				
						// Text updates before animation each frame, and the two share no fields.
						// UpdateAnim may move m_state out of SHOW_INTRO, after which neither is
						// updated again.
						UpdateText(elapsed);
						UpdateAnim(elapsed);

						break;

					// wait show decay
					case INTRO_STATE.WAIT_SHOW_DECAY:
						// Two-second gap after the last animation fades out, before the end logo
						// appears.
						m_timer -= (float)elapsed.TotalSeconds;
						if (m_timer <= 0)
						{
							m_state = INTRO_STATE.SHOW_DECAY;
							m_timer = 2;
							// The music stops and the logo sound starts as the end logo first
							// appears, using the same 0.1 volume scaling as the music, with pitch
							// and pan at 0.
							m_music_inst.Stop();
							m_logo_sound.Play(m_game.m_game_settings.m_sound_volume * 0.1f, 0, 0);
						}
						break;

					// show decay
					case INTRO_STATE.SHOW_DECAY:
						// The end logo is shown alone for 2 seconds before part two fades in.
						m_timer -= (float)elapsed.TotalSeconds;
						if (m_timer <= 0)
						{
							m_state = INTRO_STATE.FADE_PART2;
							m_part2_anim.Play();
						}
						break;

					// fade part2
					case INTRO_STATE.FADE_PART2:
						// Completion is detected when the fade's m_state reaches
						// ANIM_STATE_STOPPED, the same test used for every fade in this class.
						m_part2_anim.Update(elapsed);
						if (m_part2_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
						{
							m_state = INTRO_STATE.WAIT_FADE_OUT;
							m_timer = 2;
						}
						break;

					// wait fade out
					case INTRO_STATE.WAIT_FADE_OUT:
						m_timer -= (float)elapsed.TotalSeconds;
						if (m_timer <= 0)
						{
							m_state = INTRO_STATE.FADE_OUT;
							// m_reverse is not set here. It is still true from the last
							// animation's fade-out in UpdateAnim, the only path into this state,
							// so this fade runs in that same direction.
							m_fade_anim.Play();
						}
						break;

					// fade out
					case INTRO_STATE.FADE_OUT:
						m_fade_anim.Update(elapsed);
						// Control goes back to the game through onIntroFinished once the final
						// fade stops; m_state is not changed here.
						if (m_fade_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
						{
							// end intro
							m_game.onIntroFinished();
						}
						break;
				}
			}
			catch (Exception e)
			{
				// Only the message is printed; the exception type and stack trace are dropped.
				System.Console.WriteLine("Intro.Update: " + e.Message);
			}
		}

		/// <summary>
		/// Runs the text script. Each step is a case in up to four switches, one per phase, and a
		/// step's cases here must name the same m_text_anims and m_text_blurs entries as its cases
		/// in Draw. Most lines come in groups. The first step fades a line in and holds it for 0 or
		/// 1 seconds, later steps fade further lines in while Draw keeps earlier ones on screen,
		/// and the group's last step fades them all out together before WAIT pauses.
		/// </summary>
		void UpdateText(TimeSpan elapsed)
		{
			switch (m_text_state)
			{
				// fade in
				case INTRO_TEXT_STATE.FADE_IN:
					// FADE_IN advances the step's fade-in and its blur. The blur restarts forward
					// whenever it stops, and the step moves to SHOW when its fade-in stops, with a
					// hold time chosen per step.
					switch (m_current_text)
					{
						// 0
						case 0:
							m_text_anims[0].Update(elapsed);
							m_text_blurs[0].Update(elapsed);

							if (m_text_blurs[0].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								// m_reverse is cleared before restarting, so only the single run
								// right after a reverse request (set in SHOW for steps 0 and 14)
								// plays reversed.
								m_text_blurs[0].m_reverse = false;
								m_text_blurs[0].Play();
							}

							if (m_text_anims[0].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.SHOW;
								m_text_timer = 4;
							}
							break;

						// 1
						case 1:
							m_text_anims[2].Update(elapsed);
							m_text_blurs[1].Update(elapsed);

							if (m_text_blurs[1].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[1].m_reverse = false;
								m_text_blurs[1].Play();
							}

							if (m_text_anims[2].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.SHOW;
								// A hold of 0 ends SHOW on the next update, and step 2 then fades
								// its line in beside this one.
								m_text_timer = 0;
							}
							break;

						// 2
						case 2:
							m_text_anims[3].Update(elapsed);
							m_text_blurs[2].Update(elapsed);

							if (m_text_blurs[2].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[2].m_reverse = false;
								m_text_blurs[2].Play();
							}

							if (m_text_anims[3].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.SHOW;
								m_text_timer = 4;
							}
							break;

						// 3
						case 3:
							m_text_anims[6].Update(elapsed);
							m_text_blurs[4].Update(elapsed);

							if (m_text_blurs[4].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[4].m_reverse = false;
								m_text_blurs[4].Play();
							}

							if (m_text_anims[6].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.SHOW;
								m_text_timer = 1;
							}
							break;

						// 4
						case 4:
							m_text_anims[7].Update(elapsed);
							m_text_blurs[5].Update(elapsed);

							if (m_text_blurs[5].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[5].m_reverse = false;
								m_text_blurs[5].Play();
							}

							if (m_text_anims[7].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.SHOW;
								m_text_timer = 3;
							}
							break;

						// 5
						case 5:
							m_text_anims[8].Update(elapsed);
							m_text_blurs[7].Update(elapsed);

							if (m_text_blurs[7].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[7].m_reverse = false;
								m_text_blurs[7].Play();
							}

							if (m_text_anims[8].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.SHOW;
								m_text_timer = 0;
							}
							break;

						// 6
						case 6:
							// Step 6 uses entry 28 and blur 19, which lie outside the running
							// order of the lists.
							m_text_anims[28].Update(elapsed);
							m_text_blurs[19].Update(elapsed);

							if (m_text_blurs[19].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[19].m_reverse = false;
								m_text_blurs[19].Play();
							}

							if (m_text_anims[28].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.SHOW;
								m_text_timer = 4;
							}
							break;

						// 7
						case 7:
							m_text_anims[12].Update(elapsed);
							m_text_blurs[8].Update(elapsed);

							if (m_text_blurs[8].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[8].m_reverse = false;
								m_text_blurs[8].Play();
							}

							if (m_text_anims[12].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.SHOW;
								m_text_timer = 0;
							}
							break;

						// 8
						case 8:
							m_text_anims[13].Update(elapsed);
							m_text_blurs[9].Update(elapsed);

							if (m_text_blurs[9].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[9].m_reverse = false;
								m_text_blurs[9].Play();
							}

							if (m_text_anims[13].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.SHOW;
								m_text_timer = 4;
							}
							break;

						// 9
						case 9:
							m_text_anims[16].Update(elapsed);
							m_text_blurs[11].Update(elapsed);

							if (m_text_blurs[11].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[11].m_reverse = false;
								m_text_blurs[11].Play();
							}

							if (m_text_anims[16].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.SHOW;
								m_text_timer = 0;
							}
							break;

						// 10
						case 10:
							m_text_anims[17].Update(elapsed);
							m_text_blurs[12].Update(elapsed);

							if (m_text_blurs[12].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[12].m_reverse = false;
								m_text_blurs[12].Play();
							}

							if (m_text_anims[17].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.SHOW;
								m_text_timer = 0;
							}
							break;

						// 11
						case 11:
							m_text_anims[18].Update(elapsed);
							m_text_blurs[13].Update(elapsed);

							if (m_text_blurs[13].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[13].m_reverse = false;
								m_text_blurs[13].Play();
							}

							if (m_text_anims[18].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.SHOW;
								m_text_timer = 4;
							}
							break;

						// 12
						case 12:
							m_text_anims[22].Update(elapsed);
							m_text_blurs[15].Update(elapsed);

							if (m_text_blurs[15].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[15].m_reverse = false;
								m_text_blurs[15].Play();
							}

							if (m_text_anims[22].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.SHOW;
								m_text_timer = 0;
							}
							break;

						// 13
						case 13:
							m_text_anims[23].Update(elapsed);
							m_text_blurs[16].Update(elapsed);

							if (m_text_blurs[16].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[16].m_reverse = false;
								m_text_blurs[16].Play();
							}

							if (m_text_anims[23].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.SHOW;
								m_text_timer = 4;
							}
							break;

						// 14
						case 14:
							m_text_anims[30].Update(elapsed);
							m_text_blurs[21].Update(elapsed);

							if (m_text_blurs[21].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[21].m_reverse = false;
								m_text_blurs[21].Play();
							}

							if (m_text_anims[30].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.SHOW;
								m_text_timer = 3;
							}
							break;
					}
					break;

				// show text
				case INTRO_TEXT_STATE.SHOW:
					// In SHOW only the hold timer runs. When it expires, a step that ends a group
					// starts its fade-out entries, while a step that opens a group starts the next
					// step's fade-in and advances m_current_text directly.
					m_text_timer -= (float)elapsed.TotalSeconds;

					if (m_text_timer <= 0)
					{
						switch (m_current_text)
						{
							// 0
							case 0:
								m_text_state = INTRO_TEXT_STATE.FADE_OUT;
								m_text_anims[1].Play();
								// Step 0's blur is restarted reversed for the fade-out; the
								// FADE_OUT branch sets it forward again when it stops.
								m_text_blurs[0].m_reverse = true;
								m_text_blurs[0].Play();
								break;
							// 1
							case 1:
								m_text_state = INTRO_TEXT_STATE.FADE_IN;
								m_text_anims[3].Play();
								m_text_blurs[2].Play();
								m_current_text = 2;
								break;
							// 2
							case 2:
								m_text_state = INTRO_TEXT_STATE.FADE_OUT;
								m_text_anims[4].Play();
								m_text_anims[5].Play();
								m_text_blurs[3].Play();
								break;
							// 3
							case 3:
								m_text_state = INTRO_TEXT_STATE.FADE_IN;
								m_text_anims[7].Play();
								m_text_blurs[5].Play();
								m_current_text = 4;
								break;
							// 4
							case 4:
								m_text_state = INTRO_TEXT_STATE.FADE_OUT;
								m_text_anims[9].Play();
								m_text_anims[10].Play();
								m_text_blurs[6].Play();
								break;
							// 5
							case 5:
								m_text_state = INTRO_TEXT_STATE.FADE_IN;
								m_text_anims[28].Play();
								m_text_blurs[19].Play();
								m_current_text = 6;
								break;
							// 6
							case 6:
								m_text_state = INTRO_TEXT_STATE.FADE_OUT;
								m_text_anims[11].Play();
								m_text_anims[29].Play();
								m_text_blurs[20].Play();
								break;

							// 7
							case 7:
								m_text_state = INTRO_TEXT_STATE.FADE_IN;
								m_text_anims[13].Play();
								m_text_blurs[9].Play();
								m_current_text = 8;
								break;
							// 8
							case 8:
								m_text_state = INTRO_TEXT_STATE.FADE_OUT;
								m_text_anims[14].Play();
								m_text_anims[15].Play();
								m_text_blurs[10].Play();
								break;
							// 9
							case 9:
								m_text_state = INTRO_TEXT_STATE.FADE_IN;
								m_text_anims[17].Play();
								m_text_blurs[12].Play();
								m_current_text = 10;
								break;
							// 10
							case 10:
								// Step 10 is followed by a third line, step 11, so it goes to
								// FADE_IN rather than FADE_OUT.
								m_text_state = INTRO_TEXT_STATE.FADE_IN;
								m_text_anims[18].Play();
								m_text_blurs[13].Play();
								m_current_text = 11;
								break;
							// 11
							case 11:
								m_text_state = INTRO_TEXT_STATE.FADE_OUT;
								m_text_anims[19].Play();
								m_text_anims[20].Play();
								m_text_anims[21].Play();
								m_text_blurs[14].Play();
								break;
							// 12
							case 12:
								m_text_state = INTRO_TEXT_STATE.FADE_IN;
								m_text_anims[23].Play();
								m_text_blurs[16].Play();
								m_current_text = 13;
								break;
							// 13
							case 13:
								m_text_state = INTRO_TEXT_STATE.FADE_OUT;
								m_text_anims[25].Play();
								m_text_anims[26].Play();
								m_text_blurs[18].Play();
								break;
							// 14
							case 14:
								m_text_state = INTRO_TEXT_STATE.FADE_OUT;
								m_text_anims[31].Play();
								m_text_blurs[21].m_reverse = true;
								m_text_blurs[21].Play();
								break;
						}
					}
					break;

				// fade out
				case INTRO_TEXT_STATE.FADE_OUT:
					// Every fade-out of the step is advanced, but only the first is checked for
					// completion; the others were started on the same frame with the same
					// constructor arguments. m_current_text is left unchanged so that the WAIT
					// switch knows which step just ended. Steps 13 and 14 are the exceptions and
					// move on by themselves.
					switch (m_current_text)
					{
						// 0
						case 0:
							m_text_anims[1].Update(elapsed);
							m_text_blurs[0].Update(elapsed);

							if (m_text_blurs[0].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[0].m_reverse = false;
								m_text_blurs[0].Play();
							}

							if (m_text_anims[1].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.WAIT;
								m_text_timer = 4;
							}
							break;
						// 2
						case 2:
							m_text_anims[4].Update(elapsed);
							m_text_anims[5].Update(elapsed);
							m_text_blurs[3].Update(elapsed);

							if (m_text_blurs[3].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[3].m_reverse = false;
								m_text_blurs[3].Play();
							}

							if (m_text_anims[4].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.WAIT;
								// The longest text pause, 15 seconds, follows step 2.
								m_text_timer = 15f;
							}
							break;
						// 4
						case 4:
							m_text_anims[9].Update(elapsed);
							m_text_anims[10].Update(elapsed);
							m_text_blurs[6].Update(elapsed);

							if (m_text_blurs[6].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[6].m_reverse = false;
								m_text_blurs[6].Play();
							}

							if (m_text_anims[9].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.WAIT;
								m_text_timer = 1;
							}
							break;
						// 6
						case 6:
							m_text_anims[11].Update(elapsed);
							m_text_anims[29].Update(elapsed);
							m_text_blurs[20].Update(elapsed);

							if (m_text_blurs[20].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[20].m_reverse = false;
								m_text_blurs[20].Play();
							}

							if (m_text_anims[11].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.WAIT;
								m_text_timer = 1;
							}
							break;

						// 8
						case 8:
							m_text_anims[14].Update(elapsed);
							m_text_anims[15].Update(elapsed);
							m_text_blurs[10].Update(elapsed);

							if (m_text_blurs[10].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[10].m_reverse = false;
								m_text_blurs[10].Play();
							}

							if (m_text_anims[14].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.WAIT;
								m_text_timer = 5;
							}
							break;
						// 11
						case 11:
							m_text_anims[19].Update(elapsed);
							m_text_anims[20].Update(elapsed);
							m_text_anims[21].Update(elapsed);
							m_text_blurs[14].Update(elapsed);

							if (m_text_blurs[14].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[14].m_reverse = false;
								m_text_blurs[14].Play();
							}

							if (m_text_anims[19].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.WAIT;
								m_text_timer = 5;
							}
							break;
						// 13
						case 13:
							m_text_anims[25].Update(elapsed);
							m_text_anims[26].Update(elapsed);
							m_text_blurs[18].Update(elapsed);

							if (m_text_blurs[18].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[18].m_reverse = false;
								m_text_blurs[18].Play();
							}

							if (m_text_anims[25].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								// Step 13 skips WAIT and starts step 14's fade-in as soon as its
								// own fade-out stops.
								m_text_state = INTRO_TEXT_STATE.FADE_IN;
								m_text_anims[30].Play();
								m_text_blurs[21].Play();
								m_current_text = 14;
							}
							break;

						// 14
						case 14:
							m_text_anims[31].Update(elapsed);
							m_text_blurs[21].Update(elapsed);

							if (m_text_blurs[21].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_blurs[21].m_reverse = false;
								m_text_blurs[21].Play();
							}

							if (m_text_anims[31].m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
							{
								m_text_state = INTRO_TEXT_STATE.WAIT;
								// Step 15 has no case in any switch, so the text machine stays in
								// WAIT and draws nothing for the rest of the intro.
								m_current_text = 15;
							}
							break;
					}
					break;

				// wait
				case INTRO_TEXT_STATE.WAIT:
					// After the pause, the next group's first step starts fading in. Cases are
					// keyed by the step that just faded out.
					m_text_timer -= (float)elapsed.TotalSeconds;
					if (m_text_timer <= 0)
					{
						switch (m_current_text)
						{
							// 0
							case 0:
								m_text_state = INTRO_TEXT_STATE.FADE_IN;
								m_text_anims[2].Play();
								m_text_blurs[1].Play();
								m_current_text = 1;
								break;
							// 2
							case 2:
								m_text_state = INTRO_TEXT_STATE.FADE_IN;
								m_text_anims[6].Play();
								m_text_blurs[4].Play();
								m_current_text = 3;
								break;
							// 4
							case 4:
								m_text_state = INTRO_TEXT_STATE.FADE_IN;
								m_text_anims[8].Play();
								m_text_blurs[7].Play();
								m_current_text = 5;
								break;
							// 6
							case 6:
								m_text_state = INTRO_TEXT_STATE.FADE_IN;
								m_text_anims[12].Play();
								m_text_blurs[8].Play();
								m_current_text = 7;
								break;
							// 7
							case 7:
								m_text_state = INTRO_TEXT_STATE.FADE_IN;
								m_text_anims[16].Play();
								m_text_blurs[11].Play();
								m_current_text = 8;
								break;
							// 8
							case 8:
								// Step 8's pause leads to step 9 and plays entry 16 and blur 11,
								// the same entries that step 9 updates in FADE_IN.
								m_text_state = INTRO_TEXT_STATE.FADE_IN;
								m_text_anims[16].Play();
								m_text_blurs[11].Play();
								m_current_text = 9;
								break;
							// 11
							case 11:
								m_text_state = INTRO_TEXT_STATE.FADE_IN;
								m_text_anims[22].Play();
								m_text_blurs[15].Play();
								m_current_text = 12;
								break;
						}
					}
					break;
			}
		}

		/// <summary>
		/// Cycles the background animations. WAIT counts down, then starts the next m_anims entry
		/// together with a forward run of m_fade_anim. FADE_IN lasts until that fade stops, SHOW
		/// holds for a time set per position, and FADE_OUT runs the fade reversed. The end of
		/// FADE_OUT sets the pause before the next position. The animation itself keeps updating
		/// during both fades.
		/// </summary>
		void UpdateAnim(TimeSpan elapsed)
		{
			switch (m_anim_state)
			{
				// fade in
				case INTRO_ANIM_STATE.FADE_IN:
					m_fade_anim.Update(elapsed);
					m_anim.Update(elapsed);

					if (m_fade_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
					{
						m_anim_state = INTRO_ANIM_STATE.SHOW;
						// Hold times: 5 s for position 0, 4.5 s for position 1 and 4 s for every
						// later one.
						switch (m_current_anim)
						{
							case 0:
								m_anim_timer = 5;
								break;
							case 1:
								m_anim_timer = 4.5f;
								break;
							default:
								m_anim_timer = 4;
								break;
						}
					}
					break;

				// show
				case INTRO_ANIM_STATE.SHOW:
					// The animation still advances in SHOW; only the overlay is idle.
					m_anim.Update(elapsed);

					m_anim_timer -= (float)elapsed.TotalSeconds;
					if (m_anim_timer <= 0)
					{
						m_anim_state = INTRO_ANIM_STATE.FADE_OUT;
						m_fade_anim.m_reverse = true;
						m_fade_anim.Play();
					}
					break;

				// fade out
				case INTRO_ANIM_STATE.FADE_OUT:
					m_fade_anim.Update(elapsed);
					m_anim.Update(elapsed);

					if (m_fade_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
					{
						m_anim_state = INTRO_ANIM_STATE.WAIT;
						// Sets the pause before the next position. Position 1 gets 0, and position
						// 5 keeps the timer left at or below 0 by SHOW, so in both cases the next
						// animation starts on the following update. Position 2 gets the longest
						// pause, 27 s.
						switch (m_current_anim)
						{
							case 0: m_anim_timer = 6; break;
							case 1: m_anim_timer = 0; break;
							case 2: m_anim_timer = 27; break;
							case 3: m_anim_timer = 8; break;
							case 4: m_anim_timer = 12; break;
							case 5: break;
							case 6: 
								// Position 6, the last, ends the section. m_anim_state is already
								// WAIT, so Draw shows no animation from here on.
								m_state = INTRO_STATE.WAIT_SHOW_DECAY;
								m_timer = 2;
								break;

						}
					}
					break;

				// wait
				case INTRO_ANIM_STATE.WAIT:
					m_anim_timer -= (float)elapsed.TotalSeconds;
					if (m_anim_timer <= 0)
					{
						m_current_anim++;
						// With seven entries, position 6 is the last one started, and its fade-out
						// leaves SHOW_INTRO before WAIT could run again.
						if (m_current_anim < m_anims.Count)
						{
							// The forward direction must be set again, because every fade-out
							// leaves m_reverse true.
							m_fade_anim.m_reverse = false;
							m_fade_anim.Play();
							m_anim_state = INTRO_ANIM_STATE.FADE_IN;
							m_anim = m_anims[m_current_anim];
							m_anim.Play();
						}
					}
					break;
			}
		}

		/// <summary>
		/// Renders the frame from the current state without changing it. Full-screen textures are
		/// drawn over Game.VIEW_RECT inside their own Begin/End pairs. Animation objects receive
		/// the SpriteBatch only outside those pairs.
		/// </summary>
		public virtual void Draw(SpriteBatch SB)
		{
			try
			{
				switch (m_state)
				{
					// wait
					case INTRO_STATE.WAIT:
						break;

					// fade in logo
					case INTRO_STATE.FADE_IN_LOGO:
					// show logo
					case INTRO_STATE.SHOW_LOGO:
					// fade out logo
					case INTRO_STATE.FADE_OUT_LOGO:
						SB.Begin(SpriteBlendMode.AlphaBlend);
						// Alpha is rounded to a byte. m_alpha stays within 0–255 in these states,
						// because the fade-in clamps it and the fade-out resets it on the frame it
						// reaches 0.
						SB.Draw(m_logo, Game.VIEW_RECT, new Color(255, 255, 255, (byte)Math.Round(m_alpha)));
						SB.End();
						break;

					// show decay
					case INTRO_STATE.SHOW_DECAY:
						SB.Begin(SpriteBlendMode.AlphaBlend);
						SB.Draw(m_decay_logo, Game.VIEW_RECT, Color.White);
						SB.End();
						break;

					// fade part2
					case INTRO_STATE.FADE_PART2:
						// The end logo is drawn opaque underneath, and m_part2_anim then fades the
						// second layer over it.
						SB.Begin(SpriteBlendMode.AlphaBlend);
						SB.Draw(m_decay_logo, Game.VIEW_RECT, Color.White);
						SB.End();
						m_part2_anim.Draw(SB);
						break;
					// wait fade out
					case INTRO_STATE.WAIT_FADE_OUT:
						SB.Begin(SpriteBlendMode.AlphaBlend);
						SB.Draw(m_decay_logo, Game.VIEW_RECT, Color.White);
						// Once m_part2_anim has stopped, both layers are drawn directly.
						SB.Draw(m_part2, Game.VIEW_RECT, Color.White);
						SB.End();
						break;

					// fade out
					case INTRO_STATE.FADE_OUT:
						SB.Begin(SpriteBlendMode.AlphaBlend);
						SB.Draw(m_decay_logo, Game.VIEW_RECT, Color.White);
						SB.Draw(m_part2, Game.VIEW_RECT, Color.White);
						SB.End();
						// The overlay is drawn last so that it covers both logo layers.
						m_fade_anim.Draw(SB);
						break;

					// Covers SHOW_INTRO and WAIT_SHOW_DECAY: the background animation is drawn
					// first and the text layers on top of it.
					default:
						{
							// draw anim
							switch (m_anim_state)
							{
								// fade in
								// fade out
								case INTRO_ANIM_STATE.FADE_IN:
								case INTRO_ANIM_STATE.FADE_OUT:
									// During the animation's fades the overlay is drawn over it.
									m_anim.Draw(SB);
									m_fade_anim.Draw(SB);
									break;

								// show
								case INTRO_ANIM_STATE.SHOW:
									m_anim.Draw(SB);
									break;

								// wait
								case INTRO_ANIM_STATE.WAIT:
									break;
							}

							// draw text
							switch (m_text_state)
							{
								// While a line fades in, lines already fully shown in its group
								// are drawn directly from m_texts underneath. For example, step 2
								// draws texture 3 and fades in texture 5 through entry 3.
								case INTRO_TEXT_STATE.FADE_IN:
									switch (m_current_text)
									{
										// 0
										case 0:
											m_text_anims[0].Draw(SB);
											m_text_blurs[0].Draw(SB);
											m_text_blurs[0].Draw(SB);
											break;
										// 1
										case 1:
											m_text_anims[2].Draw(SB);
											m_text_blurs[1].Draw(SB);
											m_text_blurs[1].Draw(SB);
											break;
										// 2
										case 2:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[3], Game.VIEW_RECT, Color.White);
											SB.End();
											m_text_anims[3].Draw(SB);
											m_text_blurs[2].Draw(SB);
											m_text_blurs[2].Draw(SB);
											break;
										// 3
										case 3:
											m_text_anims[6].Draw(SB);
											m_text_blurs[4].Draw(SB);
											m_text_blurs[4].Draw(SB);
											break;
										// 4
										case 4:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[8], Game.VIEW_RECT, Color.White);
											SB.End();
											m_text_anims[7].Draw(SB);
											m_text_blurs[5].Draw(SB);
											m_text_blurs[5].Draw(SB);
											break;
										// 5
										case 5:
											m_text_anims[8].Draw(SB);
											m_text_blurs[7].Draw(SB);
											m_text_blurs[7].Draw(SB);
											break;
										// 6
										case 6:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[12], Game.VIEW_RECT, Color.White);
											SB.End();
											m_text_anims[28].Draw(SB);
											m_text_blurs[19].Draw(SB);
											m_text_blurs[19].Draw(SB);
											break;

										// 7
										case 7:
											m_text_anims[12].Draw(SB);
											m_text_blurs[8].Draw(SB);
											m_text_blurs[8].Draw(SB);
											break;
										// 8
										case 8:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[15], Game.VIEW_RECT, Color.White);
											SB.End();
											m_text_anims[13].Draw(SB);
											m_text_blurs[9].Draw(SB);
											m_text_blurs[9].Draw(SB);
											break;
										// 9
										case 9:
											m_text_anims[16].Draw(SB);
											m_text_blurs[11].Draw(SB);
											m_text_blurs[11].Draw(SB);
											break;
										// 10
										case 10:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[20], Game.VIEW_RECT, Color.White);
											SB.End();
											m_text_anims[17].Draw(SB);
											m_text_blurs[12].Draw(SB);
											m_text_blurs[12].Draw(SB);
											break;
										// 11
										case 11:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[20], Game.VIEW_RECT, Color.White);
											SB.Draw(m_texts[22], Game.VIEW_RECT, Color.White);
											SB.End();
											m_text_anims[18].Draw(SB);
											m_text_blurs[13].Draw(SB);
											m_text_blurs[13].Draw(SB);
											break;
										// 12
										case 12:
											m_text_anims[22].Draw(SB);
											m_text_blurs[15].Draw(SB);
											m_text_blurs[15].Draw(SB);
											break;
										// 13
										case 13:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[27], Game.VIEW_RECT, Color.White);
											SB.End();
											m_text_anims[23].Draw(SB);
											m_text_blurs[16].Draw(SB);
											m_text_blurs[16].Draw(SB);
											break;
										// 14
										case 14:
											m_text_anims[30].Draw(SB);
											m_text_blurs[21].Draw(SB);
											m_text_blurs[21].Draw(SB);
											break;
									}
									break;
								// In SHOW every visible line of the step is drawn directly at full
								// opacity, without blur.
								case INTRO_TEXT_STATE.SHOW:
									switch (m_current_text)
									{
										// 0
										case 0:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[0], Game.VIEW_RECT, Color.White);
											SB.End();
											break;
										// 1
										case 1:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[3], Game.VIEW_RECT, Color.White);
											SB.End();
											break;
										// 2
										case 2:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[3], Game.VIEW_RECT, Color.White);
											SB.Draw(m_texts[5], Game.VIEW_RECT, Color.White);
											SB.End();
											break;
										// 3
										case 3:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[8], Game.VIEW_RECT, Color.White);
											SB.End();
											break;
										// 4
										case 4:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[8], Game.VIEW_RECT, Color.White);
											SB.Draw(m_texts[10], Game.VIEW_RECT, Color.White);
											SB.End();
											break;
										// 5
										case 5:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[12], Game.VIEW_RECT, Color.White);
											SB.End();
											break;
										case 6:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[12], Game.VIEW_RECT, Color.White);
											// Step 6's second line is texture 33, the one faded in
											// by entry 28.
											SB.Draw(m_texts[33], Game.VIEW_RECT, Color.White);
											SB.End();
											break;

										// 7
										case 7:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[15], Game.VIEW_RECT, Color.White);
											SB.End();
											break;
										// 8
										case 8:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[15], Game.VIEW_RECT, Color.White);
											SB.Draw(m_texts[17], Game.VIEW_RECT, Color.White);
											SB.End();
											break;
										// 9
										case 9:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[20], Game.VIEW_RECT, Color.White);
											SB.End();
											break;
										// 10
										case 10:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[20], Game.VIEW_RECT, Color.White);
											SB.Draw(m_texts[22], Game.VIEW_RECT, Color.White);
											SB.End();
											break;
										// 11
										case 11:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[20], Game.VIEW_RECT, Color.White);
											SB.Draw(m_texts[22], Game.VIEW_RECT, Color.White);
											SB.Draw(m_texts[24], Game.VIEW_RECT, Color.White);
											SB.End();
											break;
										// 12
										case 12:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[27], Game.VIEW_RECT, Color.White);
											SB.End();
											break;
										// 13
										case 13:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[27], Game.VIEW_RECT, Color.White);
											SB.Draw(m_texts[29], Game.VIEW_RECT, Color.White);
											SB.End();
											break;
										// 14
										case 14:
											SB.Begin(SpriteBlendMode.AlphaBlend);
											SB.Draw(m_texts[37], Game.VIEW_RECT, Color.White);
											SB.End();
											break;
									}
									break;
								// All lines of the group fade out together, each through its own
								// fade entry, with one shared blur drawn twice.
								case INTRO_TEXT_STATE.FADE_OUT:
									switch (m_current_text)
									{
										// 0
										case 0:
											m_text_anims[1].Draw(SB);
											m_text_blurs[0].Draw(SB);
											m_text_blurs[0].Draw(SB);
											break;
										// 2
										case 2:
											m_text_anims[4].Draw(SB);
											m_text_anims[5].Draw(SB);
											m_text_blurs[3].Draw(SB);
											m_text_blurs[3].Draw(SB);
											break;
										// 4
										case 4:
											m_text_anims[9].Draw(SB);
											m_text_anims[10].Draw(SB);
											m_text_blurs[6].Draw(SB);
											m_text_blurs[6].Draw(SB);
											break;
										// 6
										case 6:
											m_text_anims[11].Draw(SB);
											m_text_anims[29].Draw(SB);
											m_text_blurs[20].Draw(SB);
											m_text_blurs[20].Draw(SB);
											break;
										// 8
										case 8:
											m_text_anims[14].Draw(SB);
											m_text_anims[15].Draw(SB);
											m_text_blurs[10].Draw(SB);
											m_text_blurs[10].Draw(SB);
											break;
										// 11
										case 11:
											m_text_anims[19].Draw(SB);
											m_text_anims[20].Draw(SB);
											m_text_anims[21].Draw(SB);
											m_text_blurs[14].Draw(SB);
											m_text_blurs[14].Draw(SB);
											break;
										// 13
										case 13:
											m_text_anims[25].Draw(SB);
											m_text_anims[26].Draw(SB);
											m_text_blurs[18].Draw(SB);
											m_text_blurs[18].Draw(SB);
											break;
										// 14
										case 14:
											m_text_anims[31].Draw(SB);
											m_text_blurs[21].Draw(SB);
											m_text_blurs[21].Draw(SB);
											break;
									}
									break;

								// wait
								case INTRO_TEXT_STATE.WAIT:
									break;
							}
						}
						break;
				}
			}
			catch (Exception e)
			{
				// Only the message is printed, and the rest of this frame's drawing is skipped.
				System.Console.WriteLine("Intro.Draw: " + e.Message);
			}
		}
		#endregion
	}
}
