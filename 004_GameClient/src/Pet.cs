/*
 * Holds pets keyed by game_pet_.pet_pid_, and lookup returns null for an unknown id. The file also
 * declares plain pet and display-property records.
 */
using System.Collections.Generic;

public class PetBag
{
    public Dictionary<int, GamePet> sid_pets_ = new Dictionary<int, GamePet>();

    public PetBag()
    {
    }

    public GamePet getGamePet(int pet_pid)
    {
        if (!this.sid_pets_.ContainsKey(pet_pid))
        {
            return null;
        }

        return this.sid_pets_[pet_pid];
    }

    public void addGamePet(GamePet pet)
    {
        // Assignment replaces any pet already stored under the same pid, whereas MailBag rejects
        // duplicates. Both pet and its game_pet_ must be non-null.
        this.sid_pets_[pet.game_pet_.pet_pid_] = pet;
    }

    public void removeGamePet(int pet_pid)
    {
        if (this.sid_pets_.ContainsKey(pet_pid))
        {
            this.sid_pets_.Remove(pet_pid);
        }
    }
}
public class GamePet
{
    public GameClient.SPetData pet_data_;
    public GameClient.SGamePet game_pet_;
}

public class DisplayPropInfo
{
    public double prop_value_;
    public int prop_index_;
}
