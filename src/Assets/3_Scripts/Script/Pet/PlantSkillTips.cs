/*
 * Skill tooltip that shows a skill's level, name and description, and, when a next grade exists,
 * that grade's required level, description, learning tool name and probability. begin shifts its
 * position according to where it sits in the hierarchy.
 */
using UnityEngine;

public class PlantSkillTips : NGUI_windowBase
{
    private SkillInfo skill;

    public UILabel description_1;

    public UILabel description_2;

    public UILabel name;

    public UILabel need;

    public UILabel next;

    public UILabel probability;

    protected override void begin()
    {
        base.begin();
        // Moves up 120 when the grandparent is thirdfloor and right 130 when the parent is SillP;
        // both shifts can apply together.
        if (this.gameObject.transform.parent.parent.name=="thirdfloor")
        {
            this.gameObject.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 120, this.transform.localPosition.z);
        }

        if (this.gameObject.transform.parent.name=="SillP")
        {
            this.gameObject.transform.localPosition = new Vector3(this.transform.localPosition.x + 130, this.transform.localPosition.y, this.transform.localPosition.z);
        }
    }

    public void InitPanel(SkillInfo skill)
    {
		name.text="lv."+skill.grade+" "+skill.name;

		description_1.text=skill.describe;

		// With next_grade_id 0 the four next-grade labels are not written and keep whatever text
		// they held.
		if(skill.next_grade_id!=0)
		{
            SkillInfo nextSkill = GameManager.GetInstance().OrganismManager.GetOrganismSkillById(skill.next_grade_id);

			next.text= GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips001",nextSkill.learn_grade.ToString(),null, null, null, null);

            description_2.text = nextSkill.describe;

			need.text= GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips002")+GameManager.GetInstance().ToolManager.GetToolInfoByID(nextSkill.learn_tool).ToolName;

            probability.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@tips003") + nextSkill.learn_probability;
		}
	
    }
}
