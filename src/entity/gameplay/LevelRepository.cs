/*
 * Registers one fresh CampaignManager under the key ARCADE on construction. LoadCampaign builds a
 * separate one, calls LoadProgress on it and returns it without storing it in Sets.
 */
using System.Collections.Generic;

public class LevelRepository
{
    public Dictionary<string, CampaignManager> Sets = new Dictionary<string, CampaignManager>();

    public LevelRepository()
    {
        CampaignManager campaign = new CampaignManager();
        Sets.Add("ARCADE", campaign);
    }

    public CampaignManager LoadCampaign()
    {
        CampaignManager campaign = new CampaignManager();
        campaign.LoadProgress();
        return campaign;
    }
}
