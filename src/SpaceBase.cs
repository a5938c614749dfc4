/*
 * Runs a space station built either from a template or from a save. From a template, modules are
 * scattered over a random grid, linked to their neighbours and then initialised; later modules are
 * placed beside the least-connected module. Repair prices and production and consumption counts
 * come from the station's module types plus active modifiers, and repairs are paid by the ship's
 * first passenger. DependentUpdate fires random events chosen by tag, while Refresh funds and
 * advances one construction project, picks and advances research, and ages modifiers. Saving
 * writes JSON holding each module's own save string; loading rebuilds every module before
 * reconnecting any of them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.UI;
using MoonSharp.Interpreter;

[MoonSharpUserData]
public class SpaceBase: Entity {

	public string Name;
	public Race RacialIdentity;
	public SpaceBaseGenerationType GenerationType;
	public List<SpaceBaseModule> Modules = new List<SpaceBaseModule>();
	/// <summary>
	/// Refresh adds to this list only while it holds fewer than 3 entries, and it skips a tech that
	/// is already listed.
	/// </summary>
	public List<Technology> Researching = new List<Technology>();
	public GameObject ConnectionImage;

	public GameObject ModulePrefab;

	/// <summary>
	/// Keeps the graphics key so that saving can write it back; ConnectionImage holds the object
	/// that the key resolves to.
	/// </summary>
	public string ConnectionSprite;
	/// <summary>
	/// Money gathered during one Refresh call; it is spent on CurrentProject and then set back to
	/// zero at the end of that call.
	/// </summary>
	public float Revenue;

	public GameObject CPSitePrefab;

	/// <summary>
	/// Number of counter units until the next random event; Start sets the first value to 10–200,
	/// and each later value is 10–100.
	/// </summary>
	public float TillNextEvent = 10f;
	/// <summary>
	/// At most one project is active at a time; Refresh clears it when the project completes.
	/// </summary>
	public ConstructionProject CurrentProject;

	/// <summary>
	/// Builds a new station; the first module sits exactly on the station's position, and every
	/// module is initialised only at the end.
	/// </summary>
	public void FillFromTemplate(SpaceBaseTemplate template) {
		ID = template.ID;
		RacialIdentity = template.RacialIdentity;
		ConnectionSprite = template.ConnectionImage;
		GenerationType = template.GenerationType;
		ConnectionImage = DatabaseCollection.Main.graphics.GetGraphics(template.ConnectionImage);
		Name = TextParser.FormatWithRespectToContext(template.BaseNameDB);

		Tags = template.Tags;
		
		if (template.ModuleTemplates.Count > 0) {
			var newmod = Instantiate(ModulePrefab);
			newmod.transform.position = this.transform.position;
			newmod.transform.SetParent(this.transform);
			newmod.GetComponent<SpaceBaseModule>().GenerateFrom(template.ModuleTemplates[0]);
			
			Modules.Add(newmod.GetComponent<SpaceBaseModule>());
		}
		if (template.ModuleTemplates.Count>1) {
			
			// Layout grid is N×N for N module templates (at least 3, so the centre cell lies inside
			// the scanned area), with the first module at the centre cell (N/2, N/2). Grid indices
			// map to world offsets of (index - N/2) * CharDistance from the base position.
			var size = Math.Max(template.ModuleTemplates.Count, 3);
			SpaceBaseModule[,] grid = new SpaceBaseModule[size,size];
			grid[size / 2, size / 2] = Modules[0];
			var free = new List<Vector2Int>();
			// Each extra module takes one empty cell that touches a placed module; only inner
			// cells are scanned, so CheckGrid never reads outside the grid.
			for (int i = 1; i < template.ModuleTemplates.Count; i++) {
				for (int j = 1; j < size-1; j++) {
					for (int k = 1; k < size-1; k++) {
						if (grid[j,k]!=null) {
							// A free cell next to several modules is added once per neighbour, so
							// it is more likely to be picked.
							free.AddRange(CheckGrid(grid,j,k));
						}
					}
				}

				// Worked example with size 4, where size/2 is 2: cell (3,1) is offset by
				// (1,-1)×CharDistance, plus jitter of up to Randomness.
				var cell = free[Random.Range(0, free.Count)];
				var newmod = Instantiate(ModulePrefab);
				var charDistance = template.CharDistance;
				newmod.transform.position = transform.position + (new Vector3(cell.x-size/2,cell.y-size/2) * charDistance)+(Vector3)Random.insideUnitCircle*template.Randomness;
				newmod.transform.SetParent(transform);
				newmod.GetComponent<SpaceBaseModule>().GenerateFrom(template.ModuleTemplates[i]);
				
				Modules.Add(newmod.GetComponent<SpaceBaseModule>());
				grid[cell.x, cell.y] = newmod.GetComponent<SpaceBaseModule>();

				// Links the module to every occupied cell in its 3×3 block; the block includes its
				// own cell, which was just filled, so the module is also passed to ConnectTo
				// itself.
				for (int j = -1; j < 2; j++) {
					for (int k = -1; k < 2; k++) {
						if (cell.x+j>=0 && cell.x+j<size && 
						    cell.y+k>=0 && cell.y+k<size &&
						    grid[cell.x+j,cell.y+k]!=null) {
							newmod.GetComponent<SpaceBaseModule>().ConnectTo(grid[cell.x+j,cell.y+k]);
						}

					}
				}
				
				// Free cells are collected again for each module, because the previous placement
				// changed which cells are empty.
				free.Clear();

			}
		}

		// Initialize runs only after every module is placed and connected.
		foreach (var module in Modules) {
			module.Initialize();
		}
		
	}
	/// <summary>
	/// The new module is added to Modules before the distance loop, so it is also tested against
	/// itself; only the new module is initialised, not the others.
	/// </summary>
	public void BuildNewModule(Vector2 pos, SpaceBaseModuleTemplate temp) {
		var newmod = Instantiate(ModulePrefab);
		newmod.transform.position = pos;
		newmod.transform.SetParent(transform);
		newmod.GetComponent<SpaceBaseModule>().GenerateFrom(temp);
		Modules.Add(newmod.GetComponent<SpaceBaseModule>());
		foreach (var module in Modules) {
			if (Vector3.Distance(pos,module.transform.position)<50) {
				newmod.GetComponent<SpaceBaseModule>().ConnectTo(module);
			}
		}
		
		newmod.GetComponent<SpaceBaseModule>().Initialize();
	}
	public void BuildNewModule(SpaceBaseModuleTemplate temp) {
		var pos = FindPositionForNewModule();
		BuildNewModule(pos,temp);
	}
	/// <summary>
	/// Anchors on the least-connected module and its least-connected neighbour, then returns a
	/// point 30 units from their midpoint, at right angles to the line joining them.
	/// </summary>
	public Vector2 FindPositionForNewModule() {
		List<SpaceBaseModule> spaceBaseModules = Modules.ToList();
		spaceBaseModules.Sort((mod1,mod2) => mod1.ConnectedModules.Count.CompareTo(mod2.ConnectedModules.Count));
		var fMod = spaceBaseModules[0];
		var conModules = fMod.ConnectedModules.ToList();
		var candidates = new List<SpaceBaseModule>();
		for (int i = 0; i < conModules.Count; i++) {
			// Excludes the anchor itself. If nothing remains, the anchor stands in for its neighbour.
			if (conModules[i]!=fMod) {
				candidates.Add(conModules[i]);
			}
		}

		candidates.Sort((mod1,mod2) => mod1.ConnectedModules.Count.CompareTo(mod2.ConnectedModules.Count));
		var lMod = candidates.Count > 0 ? candidates[0] : fMod;
		var cPos = (fMod.transform.position + lMod.transform.position)/2;
		var minus = 0;
		var plus = 0;
		// When the anchor has no other neighbour, the two positions are equal and the
		// perpendicular is zero, so the anchor's local right axis is used instead.
		var dir = Vector2.Perpendicular(fMod.transform.position - lMod.transform.position).normalized;
		if (fMod == lMod) {
			dir = fMod.transform.right;
		}
		// plus counts modules strictly behind dir. minus counts modules ahead of dir or on the
		// line through cPos; this includes both anchors when they differ, since their dot product
		// is zero.
		foreach (var spaceBaseModule in Modules) {
			var dt = Vector2.Dot(dir, cPos - spaceBaseModule.transform.position);
			if (dt>0) {
				plus++;
			} else {
				minus++;
			}
		}

		// After this check, dir faces the side with the smaller count, so the new module tends to
		// go away from the crowd.
		if (plus<minus) {
			dir *= -1;
		}
		
		return (Vector2)cPos + (dir * 30);
	}

	/// <summary>
	/// Example: 50 damage, inflation 1, one construction plant gives a count of 2, so exp(-1) ≈
	/// 0.368 and the cost is about 73.6; a harbour halves it to 36.8, which truncates to 36.
	/// </summary>
	public int GetRepairCost(Ship sh) {
		var dat = sh.Request(new GetHealthToRepair());
		float damageTaken = 0f;
		foreach (ReturnHealthToRepair item in dat) {
			damageTaken += item.DamageTaken;
		}

		
		// The exponent uses integer division, so counts 2 and 3 both give exp(-1); the count is
		// never below 1, so exp(0) is the highest factor.
		var money = 4 * damageTaken * Economics.Main.Inflation * Mathf.Exp(-GetModulesForProduction("ConstructionGoods")/2);

		foreach (var item in Modules) {
			if (item.Type==SpaceBaseModuleType.Harbour) {
				money /= 2;
				break;
			}
		}
		
		return (int)money;
	}
	/// <summary>
	/// Uses the same price per point as GetRepairCost and returns how many health points the amount
	/// pays for.
	/// </summary>
	public float GetMaxRepairPointsForSum(int amount) {
		var money =  4 * Economics.Main.Inflation * Mathf.Exp(-GetModulesForProduction("ConstructionGoods")/2);

		foreach (var item in Modules) {
			if (item.Type==SpaceBaseModuleType.Harbour) {
				money /= 2;
				break;
			}
		}
		
		return amount/money;
	}

	/// <summary>
	/// Repairs at most delta points on an all-or-nothing basis: if the first passenger cannot pay
	/// the whole truncated price, nothing happens.
	/// </summary>
	public void Repair(float delta, Ship sh) {
		var dat = sh.Request(new GetHealthToRepair());
		float damageTaken = 0f;
		foreach (ReturnHealthToRepair item in dat) {
			damageTaken += item.DamageTaken;
		}

		if (delta>damageTaken) {
			delta = damageTaken;
		}

		if (damageTaken<0.01) {
			return;
		}
		
		var money = 4 * Economics.Main.Inflation * Mathf.Exp(-GetModulesForProduction("ConstructionGoods")/2);

		foreach (var item in Modules) {
			if (item.Type==SpaceBaseModuleType.Harbour) {
				money /= 2;
				break;
			}
		}

		var finMoney = (int)(money * delta);
		if (sh.Passengers.Passengers[0].Money<finMoney) {
			return;
		}
		sh.Passengers.Passengers[0].Money -= (int)( money * delta);
		
		// The points are worked out again from the truncated price, so they can come out slightly
		// below delta; for example, at 0.736 per point, delta 10 costs 7 and buys about 9.51
		// points.
		sh.Request(new RepairRequest(GetMaxRepairPointsForSum(finMoney)));
	}
	
	/// <summary>
	/// Meant to be called every frame: it repairs 100 points per second, and only for ships whose
	/// first passenger has the "citizen" tag.
	/// </summary>
	public void BasicRepair(Ship sh) {
		if (sh.Passengers.Passengers[0].CheckTag("citizen")) {
			Repair(Time.deltaTime*100, sh);
		}
	}
	/// <summary>
	/// Repairs all damage if the passenger can pay for it, and otherwise repairs as many points as
	/// their money covers.
	/// </summary>
	public void Repair(Ship sh) {
		var dat = sh.Request(new GetHealthToRepair());
		float damageTaken = 0f;
		foreach (ReturnHealthToRepair item in dat) {
			damageTaken += item.DamageTaken;
		}

		var cost = GetRepairCost(sh);
		if (sh.Passengers.Passengers[0].Money<cost) {
			damageTaken = GetMaxRepairPointsForSum(sh.Passengers.Passengers[0].Money);
		}
		Repair(damageTaken, sh);
	}

	/// <summary>
	/// Returns the empty cells in the 3×3 block around (x, y), with no bounds check and no removal
	/// of duplicates.
	/// </summary>
	List<Vector2Int> CheckGrid(SpaceBaseModule[,] modules, int x, int y) {
		var list = new List<Vector2Int>();
		for (int i = -1; i < 2; i++) {
			for (int j = -1; j < 2; j++) {
				if (modules[x+i,y+j]==null) {
					list.Add(new Vector2Int(x+i,y+j));
				}
			}
		}
		return list;
	}
	
	/// <summary>
	/// Two passes: every module is loaded first so that Reconnect can find links to modules that
	/// appear later in the list. Pairing by index assumes Modules was empty before this call.
	/// </summary>
	void FillFromRepresentation(SpaceBaseSerializedRepresentation template, string DataPath = "def") {
		if (DataPath=="def") {
			DataPath = Core.DataPath;
		}
		ID = template.ID;
		RacialIdentity = template.RacialIdentity;
		ConnectionSprite = template.ConnectionImage;
		GenerationType = template.GenerationType;
		ConnectionImage = DatabaseCollection.Main.graphics.GetGraphics(template.ConnectionImage);
		Name = template.Name;
		this.CurrentHealth = template.currHealth;
		this.MaxHealth = template.MaxHealth;
		UniqueName = template.UniqueName;
		transform.position = template.pos;
		transform.rotation = template.rot;
		Tags = template.Tags;
		foreach (var item in template.Modules) {
			var newMod = Instantiate(ModulePrefab);
			newMod.GetComponent<SpaceBaseModule>().LoadModule(item, this, DataPath);
			newMod.transform.SetParent(transform);
			Modules.Add(newMod.GetComponent<SpaceBaseModule>());
		}

		for (int i = 0; i < template.Modules.Count; i++) {
			Modules[i].Reconnect(template.Modules[i], this, DataPath);
		}
		Initialized = true;
		Core.Main.AddEntityToBase(this);
	}
	
    /// <summary>
    /// Module save strings are stored under the parent-name folder, which is created first.
    /// </summary>
    public override string SaveToFile(string ParentName, string DataPath = "def") {
	    if (DataPath=="def") {
		    DataPath = Core.DataPath;
	    }
	    Directory.CreateDirectory(DataPath+GenParentName(ParentName));
		File.WriteAllText(DataPath+GetFileName(ParentName),JsonUtility.ToJson(new SpaceBaseSerializedRepresentation(this,GenParentName(ParentName)+"/",DataPath)));

		return base.SaveToFile(ParentName);
	}

	/// <summary>
	/// The Filename argument goes straight to JsonUtility.FromJson, which parses JSON text, so the
	/// caller must pass the file's contents.
	/// </summary>
	public override void LoadFromFile(string Filename,string DataPath = "def") {
		if (DataPath=="def") {
			DataPath = Core.DataPath;
		}
		var sr = JsonUtility.FromJson<SpaceBaseSerializedRepresentation>(Filename);
		FillFromRepresentation(sr,DataPath);
		base.LoadFromFile(Filename,DataPath);
	}
	
	[Serializable]
	class SpaceBaseSerializedRepresentation: EntityStringRepresentation  {
		public string ID;
		public string Name;
		public Vector2 pos;
		public Quaternion rot;
		public string UniqueName;
		public float currHealth;
		public float MaxHealth;
		public List<string> Modules = new List<string>();
		public Race RacialIdentity;
		public SpaceBaseGenerationType GenerationType;
		public string ConnectionImage;
		public List<string> ConstructionProjects = new List<string>();
		public string Tags;
		public SpaceBaseSerializedRepresentation(SpaceBase sb, string parent, string DataPath = "def") {
			ID = sb.ID;
			Name = sb.Name;
			pos = sb.transform.position;
			rot = sb.transform.rotation;
			UniqueName = sb.UniqueName;
			currHealth = sb.CurrentHealth;
			MaxHealth = sb.MaxHealth;
			RacialIdentity = sb.RacialIdentity;
			GenerationType = sb.GenerationType;
			ConnectionImage = sb.ConnectionSprite;
			thisType = EntityType.Station;
			Tags = sb.Tags;
			foreach (var item in sb.Modules) {
				Modules.Add(item.SaveModule(parent,sb,DataPath));
			}
		}
	}


	/// <summary>
	/// Counts the plant type tied to the resource, adds a base of 1, and then adds each modifier's
	/// Production. Example: two food plants give 3 for "Food"; an unknown resource gives 1 plus the
	/// modifiers.
	/// </summary>
	public int GetModulesForProduction(string resource) {
		int modules = 0;
		if (resource=="Food") {
			modules = Modules.Count(x=>x.Type==SpaceBaseModuleType.FoPlant);
		}
		if (resource=="ConstructionGoods") {
			modules = Modules.Count(x=>x.Type==SpaceBaseModuleType.CoPlant);
		}
		if (resource=="Water") {
			modules = Modules.Count(x=>x.Type==SpaceBaseModuleType.WaPlant);
		}
		if (resource=="Electronics") {
			modules = Modules.Count(x=>x.Type==SpaceBaseModuleType.ElPlant);
		}
		if (resource=="Metals") {
			modules = Modules.Count(x=>x.Type==SpaceBaseModuleType.MePlant);
		}
		if (resource=="LuxuryGoods") {
			modules = Modules.Count(x=>x.Type==SpaceBaseModuleType.LuPlant);
		}
		if (resource=="Fuel") {
			modules = Modules.Count(x=>x.Type==SpaceBaseModuleType.FuPlant);
		}
		if (resource=="Medicaments") {
			modules = Modules.Count(x=>x.Type==SpaceBaseModuleType.Science);
		}
		if (resource=="IllegalGoods") {
			modules = Modules.Count(x=>x.Type==SpaceBaseModuleType.Population);
		}

		modules++;
		foreach (var item in modifiers) {
			var f = item.Request(new ConsumptionRequest(resource));
			foreach (var c in f) {
				modules += ((ConsumptionReturn) c).Production;
			}
		}
		
		return modules;
	}
	/// <summary>
	/// There is no base of 1 here, so the result can be 0. "ConstructionGoods" uses integer
	/// division, so 7 modules give 1.
	/// </summary>
	public int GetModulesForConsumption(string resource) {
		int modules = 0;
		if (resource=="Food") {
			modules = Modules.Count;
		}
		if (resource=="ConstructionGoods") {
			modules = Modules.Count/4;
		}
		if (resource=="Medicaments") {
			modules = Modules.Count(x=>x.Type==SpaceBaseModuleType.Population);
		}
		if (resource=="Water") {
			modules += Modules.Count(x=>x.Type==SpaceBaseModuleType.Science);
			modules += Modules.Count(x=>x.Type==SpaceBaseModuleType.MePlant);
			modules += Modules.Count(x=>x.Type==SpaceBaseModuleType.FuPlant);
			modules += Modules.Count(x=>x.Type==SpaceBaseModuleType.Population);
			modules += Modules.Count(x=>x.Type==SpaceBaseModuleType.FoPlant);
		}
		if (resource=="Electronics") {
			modules += Modules.Count(x=>x.Type==SpaceBaseModuleType.EquipmentShop);
			modules += Modules.Count(x=>x.Type==SpaceBaseModuleType.Harbour);
		}
		if (resource=="Metals") {
			modules += Modules.Count(x=>x.Type==SpaceBaseModuleType.Science);
			modules += Modules.Count(x=>x.Type==SpaceBaseModuleType.EquipmentShop);
			modules += Modules.Count(x=>x.Type==SpaceBaseModuleType.Harbour);
		}
		if (resource=="LuxuryGoods") {
			modules = Modules.Count(x=>x.Type==SpaceBaseModuleType.Population);
		}
		if (resource=="Fuel") {
			modules += Modules.Count(x=>x.Type==SpaceBaseModuleType.Harbour);
		}
		if (resource=="IllegalGoods") {
			modules = Modules.Count(x=>x.Type==SpaceBaseModuleType.Population);
		}
		foreach (var item in modifiers) {
			var f = item.Request(new ConsumptionRequest(resource));
			foreach (var c in f) {
				modules += ((ConsumptionReturn) c).Consumption;
			}
		}
		
		return modules;
	}
	
	public override void Start() {
		TillNextEvent = Random.Range(10f,200f);
		base.Start();
		UIMap.Main.AddMarker(transform,UIMarker.UIMarkerType.Command);
		
		
	}

	float EventTimeCounter;
	/// <summary>
	/// The counter moves only while the game is not paused. When it passes the threshold, the
	/// counter resets before the template lookup, so a missing template still costs a full
	/// interval.
	/// </summary>
	public override void DependentUpdate(float time) {
		base.DependentUpdate(time);
		if (!Core.Main.Paused) {
			EventTimeCounter += time * GlobalTime.Main.TModifier * 20; 
		}

		if (EventTimeCounter>TillNextEvent) {
			TillNextEvent = Random.Range(10f,100f);
			EventTimeCounter = 0;
			if (Tags.Split('|').Length!=0) {
				Debug.Log("We have "+Tags.Split('|').Length+" in string of "+Tags);
				// A random tag from the '|'-separated Tags list picks the event template.
				var thisTag = Tags.Split('|')[Random.Range(0,Tags.Split('|').Length)];
				EventTemplate template = DatabaseCollection.Main.eventBase.GetRandomWithTag(thisTag);
				
				if (template==null) {
					return;
				}

				// Station and Raid events receive the base in both roles; Global events get null
				// in the second role, and any other type is ignored.
				if (template.Type==Event.EventType.Station) {
					EventFactory.Main.GenerateEvent(template,this,this);
				} 

				if (template.Type==Event.EventType.Raid) {
					EventFactory.Main.GenerateEvent(template,this,this);
				} 
				if (template.Type==Event.EventType.Global) {
					EventFactory.Main.GenerateEvent(template,this,null);

				}
			}
		}
	}

	/// <summary>
	/// The default is the first template. A reachable base spot selects the second template.
	/// Otherwise one module project is chosen at random among those whose conditions hold and whose
	/// ObjectToBuild is not already an existing module ID.
	/// </summary>
	public ConstructionProjectTemplate GetRandomProject() {
		Debug.Log("Choosing project");
		ConstructionProjectTemplate temp = DatabaseCollection.Main.cpBase.Templates[0];
		
		var closest = Core.Main.FindClosestBaseSpot(transform.position);

		if (closest!=null) {
			temp = DatabaseCollection.Main.cpBase.Templates[1];
		} else {
			var candidates = new List<ConstructionProjectTemplate>();
			foreach (var item in DatabaseCollection.Main.cpBase.Templates) {
				if (item.Type==ConstructionProject.ConstructionType.Module) {
					if (item.CheckConditions()) {
						bool dontPick = false;
						foreach (var mod in Modules) {
							if (mod.ID==item.ObjectToBuild) {
								dontPick = true;
								break;
							}
						}

						if (!dontPick) {
							candidates.Add(item);
						}
					}
					
				}
			}

			if (candidates.Count>0) {
				temp = candidates[Random.Range(0, candidates.Count)];
				Debug.Log("Choosing "+temp.Name);
			}
		}
		
		return temp;
	}

	/// <summary>
	/// Example of funding: needed 5000, current 4200 and revenue 1500 mean 800 is moved in and 700
	/// is left, which is later dropped when Revenue resets. Time advances only once the project is
	/// fully funded.
	/// </summary>
	public void Refresh() {
			Revenue += Random.Range(500, 2000);
		if (CurrentProject==null) {

			var cp = GetRandomProject();
			
			if (cp!=null) {
				CurrentProject = new ConstructionProject(cp);
				CurrentProject.Convener = this;
				CurrentProject.OnStart();
				
			}
		}
		else {
			if (CurrentProject.MoneyNeeded>CurrentProject.CurrentMoney) {
				var received = Mathf.Clamp(Revenue,0, CurrentProject.MoneyNeeded-CurrentProject.CurrentMoney);
				CurrentProject.CurrentMoney += received;
				Revenue -= received;
			}
			else {
				CurrentProject.CurrentTime ++;
			}
			if (CurrentProject.CurrentTime>=CurrentProject.TimeNeeded) {
				CurrentProject.OnCompletion();
				CurrentProject = null;
			}
		}
		
		
		var functionalities = GetComponentsInChildren<SpaceBaseModuleFunctionality>();
		foreach (var item in functionalities) {
			item.OnRefresh();
		}


		if (Researching.Count < 3 && TechProgress.Main.CurrentPool.Count > 0) {
			var tech = TechProgress.Main.CurrentPool[Random.Range(0, TechProgress.Main.CurrentPool.Count)];
			if (!Researching.Contains(tech)) {
				Researching.Add(tech);
			}
		}

		// Each module adds 2 research per tracked tech, and Science modules also add 15 Progress
		// per tech. Example: 4 modules, 2 techs and 1 Science module give 8 research calls and 30
		// Progress.
		foreach (var item in GetComponentsInChildren<SpaceBaseModule>()) {
			foreach (var tech in Researching) {
				TechProgress.Main.AddResearch(tech, 2f);
				if (item.Type==SpaceBaseModuleType.Science) {
					TechProgress.Main.Progress += 15f;
				}
			}
		}

		// index stays put after a removal, because the next entry moves into that slot.
		var index = 0;
		for (int i = 0; i < Researching.Count; i++) {
			if (!TechProgress.Main.CurrentPool.Contains(Researching[index])) {
				Researching.Remove(Researching[index]);
			}
			else {
				index++;
			}
		}

		// Expired modifiers are gathered first and removed afterwards, because removing from a
		// list while enumerating it throws. A value of 2 lasts through two more refreshes and is
		// removed on the third.
		var expired = new List<Modifier>();
		foreach (var item in modifiers) {
			item.TimeUntilExpires--;
			if (item.TimeUntilExpires<0) {
				expired.Add(item);
			}
		}

		foreach (var item in expired) {
			modifiers.Remove(item);
		}
		
		Revenue = 0;
	}
	
}
