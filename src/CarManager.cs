/*
 * Owns the list of cars, built once with ids equal to list positions, and tracks which car is
 * being viewed. Browsing moves cyclically through the list. Only an unlocked car is recorded as
 * the last selection, which is saved under STR_LAST_CAR and restored as the starting car on the
 * next Init.
 */
using System.Collections.Generic;
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class CarManager
{
    public static CarManager Instance;
    public List<Car> cars = new List<Car>();
    private Car currentCar;

    public Color currentColor;
    public const string STR_LAST_CAR = "STR_LAST_CAR";

    public Car CurrentCar
    {
        get { return currentCar; }
    }

    int lastCarid;

    public int LastCarId
    {
        get { return lastCarid; }
        set
        {
            lastCarid = value;
            PlayerPrefs.SetInt(STR_LAST_CAR, lastCarid);
        }
    }

    public CarManager(int num)
    {
        Instance = this;
        Init(num);
    }

    /// <summary>
    /// 获取下一辆车
    /// </summary>
    public Car GetNextCar()
    {
        if (CurrentCar == null)
        {
            currentCar = cars[0];
            return cars[0];
        }
        int index = cars.IndexOf(CurrentCar);
        index++;
        // Wraps around: with 3 cars, moving next from index 2 goes back to index 0.
        if (index > cars.Count - 1)
        {
            index = 0;
        }
        currentCar = cars[index];
        // Locked cars can be browsed but are never saved as the last car.
        if (!currentCar.Locked)
        {
            LastCarId = currentCar.id;
        }

        return CurrentCar;
    }

    /// <summary>
    /// 获取上一辆车
    /// </summary>
    public Car GetPreCar()
    {
        if (CurrentCar == null)
        {
            currentCar = cars[0];
            // With no current car, the first car is returned and nothing is saved.
            return cars[0];
        }
        int index = cars.IndexOf(CurrentCar);
        index--;
        if (index < 0)
        {
            index = cars.Count - 1;
        }
        currentCar = cars[index];
        if (!currentCar.Locked)
        {
            LastCarId = currentCar.id;
        }
        return CurrentCar;
    }

    public void Init(int num)
    {
        for (int i = 0; i < num; i++)
        {
            Car car = new Car(i);
            cars.Add(car);
        }
        // Car 0 is unlocked, and that is saved, on every Init.
        cars[0].Locked = false;
        lastCarid = PlayerPrefs.GetInt(STR_LAST_CAR, 0);
        // The saved id indexes the list directly, so it must be below num.
        currentCar = cars[lastCarid];
        // currentColor starts as a copy of the restored car's colour.
        currentColor = CurrentCar.color;
    }

    public void UnLockedAllCar()
    {
        for (int i = 0; i < cars.Count; i++)
        {
            cars[i].Locked = false;
        }
    }

    public int UnLockedCarNum()
    {
        int num = 0;
        for (int i = 0; i < cars.Count; i++)
        {
            if (!cars[i].Locked)
            {
                num++;
            }
        }
        return num;
    }
}
